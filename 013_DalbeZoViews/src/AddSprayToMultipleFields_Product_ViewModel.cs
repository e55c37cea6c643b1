/*
 * Represents one product line of a spray mix. CreateFromProductMixProduct copies herbicide, rate,
 * unit, notes, rainfast hours and group from a mix product into properties that raise change
 * notifications. EditCommand opens an edit window whose view model is given this instance.
 * RateAndUnit is derived from Rate and RateUnit, so both of their setters also notify it.
 */
using System;
using CropRecordsClientDB;
using System.Windows.Input;
using System.Windows;


namespace DalbeZo.Views;

public class AddSprayToMultipleFields_Product_ViewModel : ViewModelBase
{
	public Herbicide Herbicide {  get; set; }
    public Guid ProductID { get; set; }


	private string productName = "";
	public string ProductName { get { return productName; } set { productName = value; base.RaisePropertyChanged("ProductName"); } }


	private string rate;
	public string Rate {  get {  return rate; } set { rate = value; base.RaisePropertyChanged("Rate"); base.RaisePropertyChanged("RateAndUnit"); } } 



	private string rateUnit = "";
	public string RateUnit { get { return rateUnit; } set { rateUnit = value; base.RaisePropertyChanged("RateUnit"); base.RaisePropertyChanged("RateAndUnit"); } }

	public string RateAndUnit
	{
		get
		{
			// Example: Rate "1.5" with RateUnit "L/ac" gives "1.5 L/ac"; an empty unit returns
			// Rate alone.
			if (RateUnit != "")
				return Rate + " " + RateUnit;
			return Rate;
		}
	}


	private string notes = "";
	public string Notes { get { return notes; } set { notes = value; base.RaisePropertyChanged("Notes"); } }


	private string hoursRainfast = "";
	public string HoursRainfast { get { return hoursRainfast; } set { hoursRainfast = value; base.RaisePropertyChanged("HoursRainfast"); } }


	private string herbicideGroup = "";
	public string HerbicideGroup { get { return herbicideGroup; } set { herbicideGroup = value; base.RaisePropertyChanged("HerbicideGroup"); } }















	public AddSprayToMultipleFields_Product_ViewModel(CropRecordsApp app)
	{
		// App is stored because EditAction needs it to open the edit window and to size it from
		// the main form.
		this.App = app;
		ButtonState = true;
    }

    public void CreateFromProductMixProduct(ProductMixProduct productMixProduct)
	{		
		this.Herbicide = productMixProduct.Herbicide;
		this.ProductID = this.Herbicide.HerbicideID;
		this.ProductName = this.Herbicide.Name;
		this.Rate = productMixProduct.Rate;
		this.RateUnit = productMixProduct.RateType;
		this.Notes = productMixProduct.Notes;
		this.HoursRainfast = productMixProduct.HoursRainFast;
		this.HerbicideGroup = productMixProduct.HerbicideGroup;

	}

	#region Yellow Check Image
	private bool buttonState;

	public bool ButtonState { get { return buttonState; } set { buttonState = value; this.OnPropertyChanged("ButtonState"); } }
	#endregion


	#region Edit button
	private ICommand editCommand;
	public ICommand EditCommand
	{
		get
		{
			// The command is created on first read and the same instance is returned afterwards.
			if (editCommand == null)
				editCommand = new CropRecordsWPF.DelegateCommand(this.EditAction);

			return editCommand;
		}
	}

	public void EditAction()
	{
		var vm = new AddSprayToMultipleFields_EditProduct_ViewModel();

		vm.SetProduct(this.App, this);

		
		// The window is 400 narrower and 190 shorter than the main form, e.g. a 1600 by 900 form
		// gives 1200 by 710.
		this.App.DisplayWPFWindow(null, false, "Edit Product", ResizeMode.CanResizeWithGrip, new AddSprayToMultipleFields_EditProduct_View(), vm,
			this.App.MainForm.Width - 400, this.App.MainForm.Height - 190);
	}
	#endregion
}

/*
 * Holds the display data for one crop planting row. setCropPlanting copies the planting's field
 * name, description, acres, crop text and nominal acres into plain properties and keeps the
 * planting itself. Only IsSelected raises change notification, so the other properties must be
 * filled before a binding first reads them.
 */
using System.Windows;
using CropRecordsClientDB;
using GongSolutions.Wpf.DragDrop;


namespace DalbeZo.Views;

public class AddSprayToMultipleFields_CropPlanting_ViewModel : ViewModelBase
{
    public string FieldName { get; set; }
	public string Description { get; set; }
	public double Acres { get; set; }
	public string Crop { get; set; }
	public string Year { get; set; }
	public string AcresNominal { get; set; }
	public string ProductName { get; set; }	



	private AddSprayToMultipleFields_ViewModel parentViewModel;
	private CropPlanting cropPlanting;
	public CropPlanting CropPlanting { get { return cropPlanting; } set { cropPlanting = value; } }


    public AddSprayToMultipleFields_CropPlanting_ViewModel(AddSprayToMultipleFields_ViewModel parentViewModel)
	{
		this.parentViewModel = parentViewModel;
	}

  

    public void setCropPlanting(CropPlanting cropplanting)
	{
		Description = cropplanting.PlantingDescription;

		// A non-empty description is appended in parentheses: field "North" with description "East
		// half" gives "North(East half)".
		if (Description != "")
		    FieldName = cropplanting.Field.FieldName + "(" + Description + ")";
		else
		    FieldName = cropplanting.Field.FieldName;

		Acres = cropplanting.Acres;
		double acresNominal = cropplanting.Field.AcresNominal;
		Crop = cropplanting.CropsAndVarietiesPlantedString();
		// AcresNominal is set only when planted acres differ from the field's nominal acres, e.g.
		// 40 planted of 80 gives " of 80"; otherwise it keeps its earlier value.
		if (cropplanting.Acres != acresNominal)
			AcresNominal = " of " + cropplanting.Field.AcresNominal.ToString();


		this.cropPlanting = cropplanting;
	}

	
	private bool isSelected;

	public bool IsSelected
	{
		get
		{
			return isSelected;
		}
		set
		{
			// Returning early on an unchanged value avoids a redundant notification to bindings.
			if (isSelected == value)
				return;
			isSelected = value;

			OnPropertyChanged("IsSelected");

		}
	}


	public void SetProductName(Herbicide herbicide)
	{
		this.ProductName = herbicide.Name;
	}
}

/*
 * Binds one fertilizing unit configuration to an editing screen with two tanks.
 * SetFertilizingUnitConfig must run first: it stores the config, copies its values into backing
 * fields, raises notifications and fills the product list from the farm's blends. After that, each
 * property setter writes through. It updates its field, notifies, reloads the config and saves
 * only when the stored value differs. The choose-product commands set a tank's blend or fertilizer
 * ID and its name together with one save. The delete command removes the config after
 * confirmation.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.FertilizingEquipment
{
    public class FertilizingEquipment_Equipment_FertilizingUnit_Config_ViewModel : ViewModelBase
    {
	    #region "	Properties	"

        /// <summary>
        /// Returns Guid.Empty until SetFertilizingUnitConfig supplies the config's ID.
        /// </summary>
        public override Guid ID {
	        get { return fertilizingUnitConfigID; }
        }

        #region "	Item Lists	"

	    /// <summary>
	    /// Choices for the tank product combo boxes; LoadProductList refills it and Dispose empties
	    /// it.
	    /// </summary>
	    public BindingList<FertilizingEquipment_FertilizersAndBlends_ViewModel> FertilizerItemLists { get; set; }
		#endregion
        
        /// <summary>
        /// Hides the base Description with a write-through version. Like every setter here, it
        /// needs the config to be set first, or the Reload call dereferences null.
        /// </summary>
        public new string Description
        {
	        get { return description; }
	        set
	        {
		        description = value;
		        OnPropertyChanged("Description");
		        // Reloading before the comparison means the check runs against the config's
		        // reloaded values, so an unchanged value causes no Save.
		        this.fertilizingunitconfig.Reload();
		        if (this.fertilizingunitconfig.Description != description)
		        {
			        this.fertilizingunitconfig.Description = description;
			        this.fertilizingunitconfig.Save();
		        }
	        }
        }

        public String Tank1Product
        {
	        get { return tank1Product; }
	        set
	        {
		        tank1Product = value;
		        OnPropertyChanged("Tank1Product");
                this.fertilizingunitconfig.Reload();
                if (this.fertilizingunitconfig.Tank1Product != tank1Product)
                {
	                // Typing a product name differs from choosing one. The blend and fertilizer
	                // IDs are reset to new Guid(), which equals Guid.Empty, so the tank keeps only
	                // the free text and no linked product.
	                this.fertilizingunitconfig.Tank1BlendID = new Guid();
	                this.fertilizingunitconfig.Tank1FertilizerID = new Guid();
			        
			        this.fertilizingunitconfig.Tank1Product = tank1Product;
			        this.fertilizingunitconfig.Save();
		        }
	        }
        }
        
        /// <summary>
        /// Minimums and maximums stay strings end to end; they are compared and stored as text,
        /// with no numeric parsing.
        /// </summary>
        public String Tank1Min
        {
	        get { return tank1min; }
	        set
	        {
		        tank1min = value;
		        OnPropertyChanged("Tank1Min");
                this.fertilizingunitconfig.Reload();
                if (this.fertilizingunitconfig.Tank1Min != tank1min)
                {
                    this.fertilizingunitconfig.Tank1Min = tank1min;
                    this.fertilizingunitconfig.Save();
                }
	        }
        }
        
        public String Tank1Max
        {
	        get { return tank1Max; }
	        set
	        {
		        tank1Max = value;
		        OnPropertyChanged("Tank1Max");
                this.fertilizingunitconfig.Reload();
                if (this.fertilizingunitconfig.Tank1Max != tank1Max)
                {
                    this.fertilizingunitconfig.Tank1Max = tank1Max;
                    this.fertilizingunitconfig.Save();
                }
	        }
        }
        
        public String Tank2Product
        {
	        get { return tank2Product; }
	        set
	        {
		        tank2Product = value;
		        OnPropertyChanged("Tank2Product");
                this.fertilizingunitconfig.Reload();
                if (this.fertilizingunitconfig.Tank2Product != tank2Product)
                {
                    // Same reset as for tank 1: a typed name clears both links for tank 2.
                    this.fertilizingunitconfig.Tank2BlendID = new Guid();
                    this.fertilizingunitconfig.Tank2FertilizerID = new Guid();
	                    
			        this.fertilizingunitconfig.Tank2Product = tank2Product;
			        this.fertilizingunitconfig.Save();
		        }
	        }
        }
        
        public String Tank2Min
        {
	        get { return tank2Min; }
	        set
	        {
		        tank2Min = value;
		        OnPropertyChanged("Tank2Min");
                this.fertilizingunitconfig.Reload();
                if (this.fertilizingunitconfig.Tank2Min != tank2Min)
                {
                    this.fertilizingunitconfig.Tank2Min = tank2Min;
                    this.fertilizingunitconfig.Save();
                }
	        }
        }
        
        public String Tank2Max
        {
	        get { return tank2max; }
	        set
	        {
		        tank2max = value;
		        OnPropertyChanged("Tank2Max");
                this.fertilizingunitconfig.Reload();
                if (this.fertilizingunitconfig.Tank2Max != tank2max)
                {
                    this.fertilizingunitconfig.Tank2Max = tank2max;
                    this.fertilizingunitconfig.Save();
                }
	        }
        }
        
        public String Tank1ProductPct
        {
	        get { return tank1productpct; }
	        set
	        {
		        tank1productpct = value;
		        OnPropertyChanged("Tank1ProductPct");

				// Spaces and percent signs are stripped before parsing, so " 12.5 %" becomes
				// "12.5" and is stored as 12.5. TryParse without a culture uses the current
				// culture's decimal separator. Text that still fails to parse, such as "abc",
				// stays in the backing field and is shown, but nothing is reloaded or saved.
				double useTank1productpct = 0;

				if (double.TryParse(tank1productpct.Replace(" ", "").Replace("%", ""), out useTank1productpct))
                { 
			        this.fertilizingunitconfig.Reload();
			        
			        if (this.fertilizingunitconfig.Tank1ProductPct != useTank1productpct)
			        {
				        
				        this.fertilizingunitconfig.Tank1ProductPct = useTank1productpct;
				        this.fertilizingunitconfig.Save();
			        }
		        }
	        }
        }
        
        public String Tank2ProductPct
        {
	        get { return tank2productpct; }
	        set
	        {
		        tank2productpct = value;
		        OnPropertyChanged("Tank2ProductPct");

				double useTank2productpct = 0;
				// Mirrors Tank1ProductPct for tank 2, with the same stripping and the same skip
				// when parsing fails.
				if (double.TryParse(tank2productpct.Replace(" ", "").Replace("%", ""), out useTank2productpct))
				{
					this.fertilizingunitconfig.Reload();

					if (this.fertilizingunitconfig.Tank2ProductPct != useTank2productpct)
					{

						this.fertilizingunitconfig.Tank2ProductPct = useTank2productpct;
						this.fertilizingunitconfig.Save();
					}
				}
	        }
        }
		#endregion

	    #region "	Declarations	"

	    /// <summary>
	    /// The config that every setter and command writes to; null until SetFertilizingUnitConfig
	    /// runs.
	    /// </summary>
	    private FertilizingUnitConfig fertilizingunitconfig;
        private DBInfo dbinfo;
        private Farm_Desktop farm1;
        
	    /// <summary>
	    /// Backing fields hold the text shown on screen, which can differ from the config when a
	    /// percentage fails to parse.
	    /// </summary>
	    String description;
	    String tank1Product;
	    String tank1min;
	    String tank1Max;
	    String tank2Product;
	    String tank2Min;
	    String tank2max;
	    String tank1productpct;
	    String tank2productpct;

	    ICommand deletecommand;
	    
	    private Guid fertilizingUnitConfigID = Guid.Empty;

		#endregion

	    #region "	Constructors	"

	    /// <summary>
	    /// Only creates the empty product list; no config is attached yet.
	    /// </summary>
	    public FertilizingEquipment_Equipment_FertilizingUnit_Config_ViewModel()
	    {
		    this.FertilizerItemLists = new BindingList<FertilizingEquipment_FertilizersAndBlends_ViewModel>();
	    }

		/// <summary>
		/// Assigns the backing fields directly rather than through the setters, so loading triggers
		/// no Reload or Save. The notifications that follow then refresh every bound control.
		/// </summary>
		public void SetFertilizingUnitConfig(FertilizingUnitConfig fertilizingunitconfig, Farm_Desktop farm1, DBInfo dbinfo)
		{
			this.fertilizingunitconfig = fertilizingunitconfig;
			this.fertilizingUnitConfigID = fertilizingunitconfig.FertilizingUnitConfigID;
			this.farm1 = farm1;
			this.dbinfo = dbinfo;
			this.tank1Product = fertilizingunitconfig.Tank1Product;
			this.tank1min = fertilizingunitconfig.Tank1Min;
			this.tank1Max = fertilizingunitconfig.Tank1Max;
			this.tank2Product = fertilizingunitconfig.Tank2Product;
			this.tank2Min = fertilizingunitconfig.Tank2Min;
			this.tank2max = fertilizingunitconfig.Tank2Max;
			// Percentages are shown with a trailing sign, so 12.5 becomes "12.5%", which the
			// setters strip again on input.
			this.tank1productpct = (fertilizingunitconfig.Tank1ProductPct).ToString() + "%";
			this.tank2productpct = (fertilizingunitconfig.Tank2ProductPct).ToString() + "%";
			this.description = fertilizingunitconfig.Description;
			
			RaisePropertyChanged("Tank1Product");
			RaisePropertyChanged("Tank2Product");
			RaisePropertyChanged("Tank1Min");
			RaisePropertyChanged("Tank1Max");
			RaisePropertyChanged("Tank2Min");
			RaisePropertyChanged("Tank2Max");
			RaisePropertyChanged("Tank1ProductPct");
			RaisePropertyChanged("Tank2ProductPct");
			RaisePropertyChanged("Description");
			
			// Runs last because it reads farm1, which is assigned above.
			LoadProductList(); // initialize PoductName collections of ViewModel for combobox
		}

		public ICommand DeleteCommand
		{
			get
			{
				// Created on first access and cached, so the binding always sees the same command
				// instance.
				return this.deletecommand ?? (this.deletecommand = new DelegateCommand(DeleteButtonCommand));
			}
		}

		public void DeleteButtonCommand()
	    {
		    // Deletes only when the user answers Yes and a config has been set.
		    if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) ==
		        MessageBoxResult.Yes)
		    {
			    if(fertilizingunitconfig != null)
				    this.fertilizingunitconfig.Delete();
		    }
        }

        #region "	Functions	"

        public void LoadProductList()
        {
	        // Clearing first keeps repeated calls from duplicating entries.
	        ViewModelBase_Manager.ClearBindingList(FertilizerItemLists);
	        
	        // Only blends are added here, each wrapped in its own view model through SetBlend.
	        foreach (var blend in Farm_Manager.Blends(farm1))
	        {
		        var newblend = new FertilizingEquipment_FertilizersAndBlends_ViewModel();
		        newblend.SetBlend(blend);
		        FertilizerItemLists.Add(newblend);
            }
        }

	    #endregion
	    
	    #region "	Commands	"

	    
	    #region "Tank1ProductName"

	    private RelayCommand<ViewModelBaseWPF> chooseTank1ProductCommand;
	    public RelayCommand<ViewModelBaseWPF> ChooseTank1ProductCommand
	    {
		    get
		    {
			    return this.chooseTank1ProductCommand ?? (this.chooseTank1ProductCommand = new RelayCommand<ViewModelBaseWPF>(ChooseTank1ProductAction));
		    }
	    }

	    /// <summary>
	    /// Called with the selected combo box item; anything that is not a fertilizer-or-blend view
	    /// model is ignored.
	    /// </summary>
	    private async Task ChooseTank1ProductAction(ViewModelBaseWPF productvm)
	    {
		    if (productvm != null && productvm is FertilizingEquipment_FertilizersAndBlends_ViewModel)
		    {
			    var fertproduct = (FertilizingEquipment_FertilizersAndBlends_ViewModel) productvm;

			    // Exactly one of the two IDs is set. A fertilizer choice gives an empty BlendID
			    // and the fertilizer's ID; a blend choice gives the reverse. Switching product
			    // type therefore clears the other link.
			    Guid BlendID = fertproduct.IsFertilizer ? Guid.Empty : fertproduct.blend.BlendID;
			    Guid FertilizerID = fertproduct.IsFertilizer ? fertproduct.fertilizer.FertilizerID : Guid.Empty;
			    string ProductName = fertproduct.ProductName;
			    
			    fertilizingunitconfig.Reload();
                
                // Each field that differs is updated and flagged, so all changes go out in one
                // Save. Choosing the product that is already set saves nothing.
                var save = false;
                
                if (fertilizingunitconfig.Tank1BlendID != BlendID )
                {
                    fertilizingunitconfig.Tank1BlendID = BlendID;
                    save = true;
                }

                if (fertilizingunitconfig.Tank1FertilizerID != FertilizerID)
                {
                    fertilizingunitconfig.Tank1FertilizerID = FertilizerID;
                    save = true;
                }
                
                if (fertilizingunitconfig.Tank1Product != ProductName)
                {
	                fertilizingunitconfig.Tank1Product = ProductName;
	                save = true;
                }

                if (save)
                {
	                fertilizingunitconfig.Save();

	                // Assigning the field directly avoids a second Reload and comparison through
	                // the setter; the notification then refreshes the displayed name.
	                tank1Product = fertilizingunitconfig.Tank1Product;
	                RaisePropertyChanged("Tank1Product");
                }
	    	}
	    }

	    #endregion
	    
	    #region "Tank2ProductName"

	    private RelayCommand<ViewModelBaseWPF> chooseTank2ProductCommand;
	    public RelayCommand<ViewModelBaseWPF> ChooseTank2ProductCommand
	    {
		    get
		    {
			    return this.chooseTank2ProductCommand ?? (this.chooseTank2ProductCommand = new RelayCommand<ViewModelBaseWPF>(ChooseTank2ProductAction));
		    }
	    }

	    /// <summary>
	    /// Same flow as ChooseTank1ProductAction, but it touches only the Tank2 fields.
	    /// </summary>
	    private async Task ChooseTank2ProductAction(ViewModelBaseWPF productvm)
	    {
		    if (productvm != null && productvm is FertilizingEquipment_FertilizersAndBlends_ViewModel)
		    {
			    var fertproduct = (FertilizingEquipment_FertilizersAndBlends_ViewModel) productvm;

			    Guid BlendID = fertproduct.IsFertilizer ? Guid.Empty : fertproduct.blend.BlendID;
			    Guid FertilizerID = fertproduct.IsFertilizer ? fertproduct.fertilizer.FertilizerID : Guid.Empty;
			    string ProductName = fertproduct.ProductName;
			    
			    fertilizingunitconfig.Reload();
                var save = false;
                
                if (fertilizingunitconfig.Tank2BlendID != BlendID )
                {
                    fertilizingunitconfig.Tank2BlendID = BlendID;
                    save = true;
                }

                if (fertilizingunitconfig.Tank2FertilizerID != FertilizerID)
                {
                    fertilizingunitconfig.Tank2FertilizerID = FertilizerID;
                    save = true;
                }
                
                if (fertilizingunitconfig.Tank2Product != ProductName)
                {
	                fertilizingunitconfig.Tank2Product = ProductName;
	                save = true;
                }

                if (save)
                {
	                fertilizingunitconfig.Save();

	                tank2Product = fertilizingunitconfig.Tank2Product;
	                RaisePropertyChanged("Tank2Product");
                }
	    	}
	    }
		#endregion


		#endregion

		public override void Dispose()
		{
			// The product list is emptied before the base disposal runs.
			ViewModelBase_Manager.ClearBindingList(FertilizerItemLists);
            
			base.Dispose();
		}
		#endregion
    }
}

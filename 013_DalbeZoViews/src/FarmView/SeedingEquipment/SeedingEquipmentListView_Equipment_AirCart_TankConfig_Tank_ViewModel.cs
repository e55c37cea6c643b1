/*
 * Edits one tank slot of an air-cart tank configuration. The configuration object holds parallel
 * per-tank arrays (sizes, operations, products, percentages, fertilizer placements and rates), and
 * this view model reads and writes only the slot at index tank. LoadTankConfigInfo must run before
 * any property setter, because every setter dereferences airCartTankConfiguration and writes back
 * to it. Each setter calls Save only when the new value differs from the stored one. The chosen
 * operation drives the rest: the TankOperation setter resets dependent fields, RefreshProductLists
 * rebuilds the product choices and enables or disables the product box, and GetTanksRates fills
 * the rate choices for inoculants.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows;
using static CropRecordsClientDB.Blend_Manager;
using static CropRecordsClientDB.Common;
using static CropRecordsClientDB.Farm_Manager;
using static CropRecordsClientDB.Fertilizer_Manager;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank_ViewModel : ViewModelBase
    {

        #region Fields

        /// <summary>
        /// Database handle taken from the configuration in LoadTankConfigInfo; GetTanksRates uses
        /// it to look up inoculants.
        /// </summary>
        private DBInfo dbinfo;
        private Guid airCartTankConfigurationID = Guid.Empty;
        /// <summary>
        /// Shared configuration record; the setters write its per-tank arrays at index tank and
        /// save it in place.
        /// </summary>
        AirCartTankConfiguration airCartTankConfiguration;
        Farm_Desktop farm1;
        /// <summary>
        /// Zero-based slot index into the configuration arrays, set to tankNumber minus one; for
        /// tank number 3 it is 2.
        /// </summary>
        private int tank;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the aircarttanksId of the item the view-model represents.
        /// </summary>
        public Guid AirCartTankConfigurationID
        {
            get
            {
                return airCartTankConfigurationID;
            }
        }

        #endregion

        #region ItemSource for Comboboxes

        /// <summary>
        /// Choices for the product box. The list is replaced as a whole rather than edited, and it
        /// is set to null for Seed and Pesticide.
        /// </summary>
        private BindingList<SeedingEquipmentListView_Product_ViewModel> tankProductLists;
        public BindingList<SeedingEquipmentListView_Product_ViewModel> TankProductLists
        {
            get
            {
                return tankProductLists;
            }
            set
            {
                tankProductLists = value;
                RaisePropertyChanged("TankProductLists");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank_ViewModel"/> class.
        /// </summary>
        public SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank_ViewModel()
        {
            // Fields stay as empty strings until LoadTankConfigInfo fills them; the Show
            // properties treat an empty operation as hidden.
            tankSize = "";
            tankPct = "";
            tankRate = "";
            tankOperation = "";
            tankProduct = "";
            tankFertPlacement = "";

            // Comboboxes
            TankProductLists = new BindingList<SeedingEquipmentListView_Product_ViewModel>();
            // These lists are created once here and are only cleared and refilled later, so
            // SetTankFertPlacementList and GetTanksRates depend on them not being null.
            TankFertPlacementLists = new BindingList<string>();
            TankRates = new BindingList<UnLinkedComboBoxTextViewModel>();
        }

        /// <summary>
        /// Copies the slot's stored values into the backing fields directly rather than through the
        /// setters, so loading does not trigger saves or the operation reset logic. Values come
        /// from index tankNumber - 1, so tankNumber starts at 1. The operation list must be built
        /// after airCartTankConfiguration is set because it reads ConfigurationType. The rate list
        /// must be built after tankProduct and dbinfo are set.
        /// </summary>
        public void LoadTankConfigInfo(AirCartTankConfiguration airCartTankConfiguration, Farm_Desktop farm1, int tankNumber, BlendsSource blendsSource)
        {
            dbinfo = airCartTankConfiguration.DBInfo;
            this.airCartTankConfiguration = airCartTankConfiguration;
            this.airCartTankConfigurationID = airCartTankConfiguration.AirCartTankConfigurationID;
            this.farm1 = farm1;
            this.tankNumber = tankNumber;
            tank = tankNumber - 1;
            BlendsSource = blendsSource;

            tankSize = airCartTankConfiguration.TankSizes[tank].ToString();
            tankOperation = airCartTankConfiguration.TankOperations[tank];
            tankProduct = airCartTankConfiguration.TankProducts[tank];
            tankPct = airCartTankConfiguration.TankPcts[tank].ToString();
            tankFertPlacement = airCartTankConfiguration.TankFertPlacements[tank];
            tankRate = airCartTankConfiguration.TankRates[tank].ToString();

            // A Seed tank has its product fixed to "Seed", so the product box starts disabled;
            // RefreshProductLists below sets this flag again for every operation.
            TankProductIsEnabled = (tankOperation == "Seed") ? false : true;

            // Notifications are raised by hand because the fields were assigned without going
            // through their setters; the Show flags depend on tankOperation.
            RaisePropertyChanged("TankSize");
            RaisePropertyChanged("TankOperation");
            OnPropertyChanged("ShowProduct");
            OnPropertyChanged("ShowPercentage");
            OnPropertyChanged("ShowFertPlacement");
            RaisePropertyChanged("TankProduct");
            RaisePropertyChanged("TankPct");
            RaisePropertyChanged("TankFertPlacement");
            RaisePropertyChanged("TankRate");

            SetTankOperationList();
            // For Seed or Pesticide this sets TankProduct through its setter, which saves only if
            // the stored product is not already that text.
            RefreshProductLists();
            SetTankFertPlacementList();
            GetTanksRates();

        }

        public List<string> TankOperationLists { get; set; }
        /// <summary>
        /// Builds the operation choices. Inoculant is added only for Pulse Config and Canola
        /// Config, so other configuration types see six entries.
        /// </summary>
        public void SetTankOperationList()
        {
            TankOperationLists = new List<string>();
            TankOperationLists.Add("None");
            TankOperationLists.Add("Blank");
            TankOperationLists.Add("Seed");
            TankOperationLists.Add("Pesticide");
            TankOperationLists.Add("Fert");
            TankOperationLists.Add("Liquid or NH3");
            if (airCartTankConfiguration.ConfigurationType == "Pulse Config" || airCartTankConfiguration.ConfigurationType == "Canola Config")
            { TankOperationLists.Add("Inoculant"); }
        }

        #endregion

        #region TankNumber

        /// <summary>
        /// One-based tank number shown to the user; it is 1 until loading sets it.
        /// </summary>
        private int tankNumber = 1;
        public int TankNumber { get { return tankNumber; } }

        private string tankSize;
        public string TankSize
        {
            get
            {
                return tankSize;
            }
            set
            {
                tankSize = value;
                OnPropertyChanged("TankSize");
                // An empty box is stored as 0. Text that fails the number check stays in the box
                // but is not written back, so the saved size keeps its previous value.
                string tankSizeValue = tankSize == "" ? "0" : tankSize;
                if (InputValidationHelper.IsListOfNumbers(tankSizeValue))
                {
                    // The save is skipped when the parsed size equals the stored one, for example
                    // when "150" is typed over a stored 150.
                    if (airCartTankConfiguration.TankSizes[tank] != double.Parse(tankSizeValue))
                    {
                        airCartTankConfiguration.TankSizes[tank] = double.Parse(tankSizeValue);
                        airCartTankConfiguration.Save();
                    }
                }
            }
        }

        #endregion

        #region Operation

        private string tankOperation;
        public string TankOperation
        {
            get
            {
                return tankOperation;
            }
            set
            {
                tankOperation = value;
                // The Show flags depend only on tankOperation, so they are raised on every set,
                // even when nothing is saved.
                OnPropertyChanged("TankOperation");
                OnPropertyChanged("ShowProduct");
                OnPropertyChanged("ShowPercentage");
                OnPropertyChanged("ShowFertPlacement");
                /// Save
                if (airCartTankConfiguration.TankOperations[tank] != tankOperation)
                {

                    // Each branch below assigns through the other setters, so each changed field
                    // is saved again in its own Save call. Blank and None clear the product and
                    // placement and set the percentage to 0. Seed and Pesticide fix the product
                    // name. Inoculant defaults the placement to Seed Placed. Fert only clears the
                    // product, and Liquid or NH3 resets nothing.
                    airCartTankConfiguration.TankOperations[tank] = tankOperation;
                    airCartTankConfiguration.Save();

                    if (tankOperation == "Blank")
                    {
                        TankProduct = "";
                        TankPct = "0";
                        TankFertPlacement = "";
                    }
                    else if (tankOperation == "None")
                    {
                        TankProduct = "";
                        TankPct = "0";
                        TankFertPlacement = "";
                    }
                    else if (tankOperation == "Seed")
                    {
                        TankFertPlacement = "";
                        TankProduct = "Seed";
                    }
                    else if (tankOperation == "Pesticide")
                    {
                        TankFertPlacement = "";
                        TankProduct = "Pesticide";
                    }
                    else if (tankOperation == "Inoculant")
                    {
                        TankProduct = "";
                        TankFertPlacement = "Seed Placed";
                    }
                    else if (tankOperation == "Fert")
                    {
                        TankProduct = "";
                    }

                }
                // The product and rate lists are rebuilt on every set, even when the operation did
                // not change.
                RefreshProductLists();
                GetTanksRates();
                RaisePropertyChanged("ShowRate");
            }
        }

        /// <summary>
        /// Maps the operation to product choices. Fert takes dry fertilizers and blends, Liquid or
        /// NH3 takes liquid ones, and Inoculant takes the inoculant list; these three leave the box
        /// editable. Seed and Pesticide clear the list, fix the product and lock the box. Any other
        /// operation, including None, Blank and an empty string, gets an empty list with the box
        /// enabled.
        /// </summary>
        private void RefreshProductLists()
        {
            if (TankOperation == "Fert")
            {
                PopulateProductsLists_GetBlends(false);
                TankProductIsEnabled = true;
                return;
            }
            if (TankOperation == "Seed")
            {
                PopulateProductsLists_Seed();
                TankProductIsEnabled = false;
                return;
            }
            if (TankOperation == "Liquid or NH3")
            {
                PopulateProductsLists_GetBlends(true);
                TankProductIsEnabled = true;
                return;
            }
            if (TankOperation == "Inoculant")
            {
                PopulateProductLists_GetInoculants();
                TankProductIsEnabled = true;
                return;
            }
            if (TankOperation == "Pesticide")
            {
                PopulateProductsLists_Pesticide();
                TankProductIsEnabled = false;
                return;
            }

            TankProductLists = new BindingList<SeedingEquipmentListView_Product_ViewModel>();
            TankProductIsEnabled = true;
        }

        private string tankProduct;
        public string TankProduct
        {
            get
            {
                return tankProduct;
            }
            set
            {
                tankProduct = value;
                OnPropertyChanged("TankProduct");
                /// Save
                if (airCartTankConfiguration.TankProducts[tank] != tankProduct)
                {
                    // A changed product is saved and the inoculant rates are rebuilt, because
                    // those rates are looked up by product name.
                    airCartTankConfiguration.TankProducts[tank] = tankProduct;
                    airCartTankConfiguration.Save();
                    GetTanksRates();
                }
            }
        }

        /// <summary>
        /// Hidden for Blank, None and an operation not yet set; shown for every other operation.
        /// </summary>
        public bool ShowProduct
        {
            get
            {
                bool show = true;
                if (tankOperation == "Blank" || tankOperation == "None")
                {
                    show = false;
                }
                else if (tankOperation == "")
                {
                    show = false;
                }
                return show;
            }
        }

        /// <summary>
        /// Follows the same rule as ShowProduct.
        /// </summary>
        public bool ShowPercentage
        {
            get
            {
                bool show = true;
                if (tankOperation == "Blank" || tankOperation == "None")
                {
                    show = false;
                }
                else if (tankOperation == "")
                {
                    show = false;
                }
                return show;
            }
        }

        /// <summary>
        /// Also hidden for Seed and Pesticide, so placement shows only for Fert, Liquid or NH3,
        /// Inoculant and any operation not listed here.
        /// </summary>
        public bool ShowFertPlacement
        {
            get
            {
                return (tankOperation == "Blank" || tankOperation == "None" || tankOperation == "" || tankOperation == "Seed" || tankOperation == "Pesticide") ? false : true;
            }
        }

        /// <summary>
        /// Only inoculant tanks show a rate, which matches GetTanksRates filling rate choices only
        /// for Inoculant.
        /// </summary>
        public bool ShowRate
        {
            get
            {
                bool show = false;
                if (tankOperation == "Inoculant")
                {
                    show = true;
                }
                return show;
            }
        }

        private RelayCommand<ViewModelBaseWPF> chooseTankProductCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseTankProductCommand
        {
            get
            {
                // The command is created on first read and reused after that.
                return chooseTankProductCommand ?? (chooseTankProductCommand = new RelayCommand<ViewModelBaseWPF>(ChooseTankProductAction));
            }
        }
        /// <summary>
        /// Only a product view model is accepted; null or any other type leaves the product
        /// unchanged. The choice is stored by its Description through the TankProduct setter, which
        /// saves it.
        /// </summary>
        private async Task ChooseTankProductAction(ViewModelBaseWPF productviewmodel)
        {
            if (productviewmodel != null && productviewmodel is SeedingEquipmentListView_Product_ViewModel)
            {
                SeedingEquipmentListView_Product_ViewModel productViewModel = (SeedingEquipmentListView_Product_ViewModel)productviewmodel;
                TankProduct = productViewModel.Description;
            }
        }

        /// <summary>
        /// Starts enabled; RefreshProductLists sets it each time it runs.
        /// </summary>
        private bool tankProductIsEnabled = true;
        public bool TankProductIsEnabled
        {
            get
            {
                return tankProductIsEnabled;
            }
            set
            {
                tankProductIsEnabled = value;
                OnPropertyChanged("TankProductIsEnabled");
            }
        }

        private string tankPct;
        public string TankPct
        {
            get
            {
                return tankPct;
            }
            set
            {
                // Percent signs and spaces are stripped before storing, so "12.5 %" becomes
                // "12.5". An empty result is saved as 0.
                tankPct = value.Replace("%","").Replace(" ", "");
                OnPropertyChanged("TankPct");
                string tankPCTValue = tankPct == "" ? "0" : tankPct;
                // Text that fails the number check is kept in the box but not saved.
                if (InputValidationHelper.IsListOfNumbers(tankPCTValue))
                {
                    if (airCartTankConfiguration.TankPcts[tank] != double.Parse(tankPCTValue))
                    {
                        airCartTankConfiguration.TankPcts[tank] = double.Parse(tankPCTValue);
                        airCartTankConfiguration.Save();
                    }
                }
            }
        }

        private string tankFertPlacement;
        public string TankFertPlacement
        {
            get
            {
                return tankFertPlacement;
            }
            set
            {
                tankFertPlacement = value;
                OnPropertyChanged("TankFertPlacement");
                /// Save
                if (airCartTankConfiguration.TankFertPlacements[tank] != tankFertPlacement)
                {
                    airCartTankConfiguration.TankFertPlacements[tank] = tankFertPlacement;
                    airCartTankConfiguration.Save();
                }
            }
        }

        private string tankRate;
        public string TankRate
        {
            get
            {
                return tankRate;
            }
            set
            {
                tankRate = value;
                OnPropertyChanged("TankRate");
                string tankRateValue = tankRate == "" ? "0" : tankRate;
                // The rate is checked as a single double, unlike size and percentage. Invalid text
                // is kept in the box but not saved, and an empty box saves 0.
                if (InputValidationHelper.IsDouble(tankRateValue))
                {
                    if (airCartTankConfiguration.TankRates[tank] != double.Parse(tankRateValue))
                    {
                        airCartTankConfiguration.TankRates[tank] = double.Parse(tankRateValue);
                        airCartTankConfiguration.Save();
                    }
                }
            }
        }

        /*
         * Comboboxes ItemSources
         */

        public BlendsSource BlendsSource { get; set; }
        
        /// <summary>
        /// Work through choose from the combobox
        /// </summary>
        private void PopulateProductsLists_GetBlends(bool liquid)
        {
            // Get the products
            // Liquid or Nh3
            BindingList<SeedingEquipmentListView_Product_ViewModel> productsLists = new BindingList<SeedingEquipmentListView_Product_ViewModel>();
            // Fertilizers are added before blends, so all fertilizers of the chosen kind come
            // first, followed by all blends of that kind.
            var productLists_fertilizer = liquid ? BlendsSource.Fertilizers_Liquid : BlendsSource.Fertilizers_Dry;
            foreach (SeedingEquipmentListView_Product_ViewModel fert in productLists_fertilizer)
            {
                productsLists.Add(fert);
            }
            var ProductLists_Blend = liquid ? BlendsSource.Blends_Liquid : BlendsSource.Blends_Dry;
            foreach (SeedingEquipmentListView_Product_ViewModel bld in ProductLists_Blend)
            {
                productsLists.Add(bld);
            }

            // Assigning a new list through the property raises TankProductLists so the box
            // rebinds.
            TankProductLists = productsLists;

        }
        private void PopulateProductLists_GetInoculants()
        {
            TankProductLists = this.BlendsSource.Inoculants;
        }
        /// <summary>
        /// Seed and Pesticide tanks have no list to choose from. The product is fixed through the
        /// setter, which saves it when it differs from the stored one.
        /// </summary>
        private void PopulateProductsLists_Seed()
        {
            TankProductLists = null;
            TankProduct = "Seed";
        }
        private void PopulateProductsLists_Pesticide()
        {
            TankProductLists = null;
            TankProduct = "Pesticide";
        }

        public BindingList<string> TankFertPlacementLists { get; set; }
        /// <summary>
        /// Clears and refills the six placement names, using the list created in the constructor.
        /// </summary>
        public void SetTankFertPlacementList()
        {
            ViewModelBase_Manager.ClearBindingList<string>(TankFertPlacementLists);
            TankFertPlacementLists.Add("Seed Placed");
            TankFertPlacementLists.Add("Double Shoot");
            TankFertPlacementLists.Add("MRB");
            TankFertPlacementLists.Add("Side Band");
            TankFertPlacementLists.Add("Broadcast");
            TankFertPlacementLists.Add("Band");
        }

        #endregion

        #region ItemSources

        public BindingList<UnLinkedComboBoxTextViewModel> TankRates { get; set; }

        /// <summary>
        /// Rebuilds the rate choices from scratch. Only an Inoculant tank with a product gets
        /// entries: the inoculant is looked up by name, and its StandardRates text is split on
        /// commas with one untrimmed entry per piece, so "1.5,2,3" yields three entries. An unknown
        /// name leaves the list empty.
        /// </summary>
        private void GetTanksRates()
        {
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextViewModel>(TankRates);
            if (tankOperation == "Inoculant" && tankProduct != "")
            {
                Inoculant inoculant = Inoculant_Manager.GetInoculantByName(dbinfo, tankProduct);
                if (inoculant != null)
                {
                    string[] stringRates = inoculant.StandardRates.Split(',');
                    foreach (string stringRate in stringRates)
                    {
                        UnLinkedComboBoxTextViewModel rateItem = new UnLinkedComboBoxTextViewModel(stringRate);
                        TankRates.Add(rateItem);
                    }
                }
            }


        }

        private RelayCommand<ViewModelBaseWPF> chooseTankRateCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseTankRateCommand
        {
            get
            {
                return chooseTankRateCommand ?? (chooseTankRateCommand = new RelayCommand<ViewModelBaseWPF>(ChooseTankRateAction));
            }
        }
        /// <summary>
        /// Accepts only an UnLinkedComboBoxTextViewModel and stores its Text through the TankRate
        /// setter, where it is validated and saved.
        /// </summary>
        private async Task ChooseTankRateAction(ViewModelBaseWPF vm)
        {
            if (vm != null && vm is UnLinkedComboBoxTextViewModel)
            {
                UnLinkedComboBoxTextViewModel selectedViewModel = (UnLinkedComboBoxTextViewModel)vm;
                TankRate = selectedViewModel.Text;
            }
        }

        #endregion

    }

}

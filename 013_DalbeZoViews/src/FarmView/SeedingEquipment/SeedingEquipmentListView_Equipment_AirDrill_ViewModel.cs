using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Globalization;


using CropRecordsWPF;

using CropRecordsClientDB;
using System.ComponentModel;


namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    /// <summary>
    /// Edits one air drill record: every property setter that sees a change writes it to the record
    /// and saves at once. SetAirDrill must run before any setter or command, since they all
    /// dereference airdrill.
    /// </summary>
    public class SeedingEquipmentListView_Equipment_AirDrill_ViewModel : ViewModelBase
    {
        private AirDrill airdrill;
        public DBInfo dbinfo;
        private AirDrillTemplate airdrilltemplate;
        private SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_ViewModel airdrillconfigChildViewModel;

        //the following binding lists are for the modelcombo/drill width/row spacing  data
        public BindingList<SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_ViewModel> AirDrillConfigs { get; set; }

        public BindingList<string> AirDrillManufacturers { get; set; }
        private BindingList<SeedingEqLoadAirDrillTemplateDataViewModel> AllAirDrillTemplateViewModels { get; set; }
        public BindingList<SeedingEqLoadAirDrillTemplateDataViewModel> AirDrillModelTemplates { get; set; }
        private string manufacturer = "";
        private string model;
        private string drillWidth;
        private string rowSpacing;
        public BindingList<UnLinkedComboBoxTextViewModel> DrillWidths { get; set; }
        public BindingList<UnLinkedComboBoxTextViewModel> RowSpacings { get; set; }


        public SeedingEquipmentListView_Equipment_AirDrill_ViewModel()
        {
            AirDrillConfigs = new BindingList<SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_ViewModel>();

            AirDrillManufacturers = new BindingList<string>();
            AllAirDrillTemplateViewModels = new BindingList<SeedingEqLoadAirDrillTemplateDataViewModel>();
            AirDrillModelTemplates = new BindingList<SeedingEqLoadAirDrillTemplateDataViewModel>();
            DrillWidths = new BindingList<UnLinkedComboBoxTextViewModel>();
            RowSpacings = new BindingList<UnLinkedComboBoxTextViewModel>();
        }

        public string Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                OnPropertyChanged("Manufacturer");
                // Compare against the record so re-setting the same value saves nothing and does
                // not reload the model list.
                if (airdrill.Manufacturer != manufacturer)
                {
                    airdrill.Manufacturer = manufacturer;
                    airdrill.Save();

                    //following funcion will put the new templates for this manufacturer into the airdrillModelTemplates
                    //so that it can be bound to the modelcombo data
                    GetAirDrillTemplatesForManufacturer(manufacturer);

                    UpdateAirDrillConfigs();
                }
            }
        }

        public string Model
        {
            get { return model; }
            set
            {
                model = value;
                OnPropertyChanged("Model");
                if (airdrill.Model != model)
                {
                    airdrill.Model = model;

                    //if the user types in the model we will clear airdrilltemplateid
                    //the manufacuturer and model is all that really matters, the template just makes it easier for the user to add a new drill
                    airdrill.AirDrillTemplateID = Guid.Empty;
                    airdrill.Save();

                    //reset the airdrilltemplate since we are on a new model now
                    this.airdrilltemplate = null;

                    GetDrillWidths();
                    GetRowSpacings();

                    UpdateAirDrillConfigs();
                }
            }
        }

        /// <summary>
        /// Each config reloads its packer type info, which follows the drill's current maker, model
        /// and template.
        /// </summary>
        void UpdateAirDrillConfigs()
        {
            //update the configs of our seeding equipment
            foreach (var airdrillconfigvm in AirDrillConfigs)
            {
                airdrillconfigvm.ReloadPackerTypeInfo();
            }
        }
        public string DrillWidth
        {
            get { return drillWidth; }
            set
            {
                drillWidth = value;
                OnPropertyChanged("DrillWidth");
                if (airdrill.AirDrillWidth != drillWidth)
                {
                    airdrill.AirDrillWidth = drillWidth;
                    airdrill.Save();
                }
            }
        }

        public string RowSpacing
        {
            get { return rowSpacing; }
            set
            {
                // Spaces are stripped before storing, so "7 .5" is kept and compared as "7.5".
                rowSpacing = value.Replace(" ", "");
                OnPropertyChanged("RowSpacing");

                // An empty entry is treated as zero, so clearing the box saves a row spacing of 0.
                string rowspacing = RowSpacing == "" ? "0" : RowSpacing;

                // Text that fails this check stays in the box but is never saved to the record.
                double parsedRowSpacing;
                if (InputValidationHelper.IsListOfNumbers(rowspacing)
                    && double.TryParse(rowspacing, NumberStyles.Float, CultureInfo.CurrentCulture, out parsedRowSpacing))
                {
                    // Parsing uses the current culture, so the accepted decimal separator
                    // depends on the machine's settings.
                    if (airdrill.RowSpacing != parsedRowSpacing)
                    {
                        airdrill.RowSpacing = parsedRowSpacing;
                        airdrill.Save();
                    }
                }
            }
        }
        public Guid AirDrillID { get { return airdrill.AirDrillID; } }

        /// <summary>
        /// Set-up order matters: templates are loaded before the manufacturer is read so the model
        /// list can be filtered, and the width and spacing lists need airdrilltemplate resolved
        /// first. The backing fields are set directly so that loading saves nothing. Calling this
        /// twice appends configs a second time, because AirDrillConfigs is never cleared here.
        /// </summary>
        public void SetAirDrill(AirDrill airdrill)
        {
            this.airdrill = airdrill;

            dbinfo = airdrill.DBInfo;
            airdrilltemplate = new AirDrillTemplate(dbinfo, airdrill.AirDrillTemplateID);
            //if airdrilltemplate isn't found in the database we will set it to null
            //the code that updates the primary view doesn't care that the template is null, it wont be used anyway
            //when we save the airdrill for this view, it will show as being updated, but it will only be getting set to guid empty
            if (!airdrilltemplate.ExistsInDatabase)
                airdrilltemplate = null;

            GetAllAirDrillTemplates();

            manufacturer = airdrill.Manufacturer;
            model = airdrill.Model;
            // Width is kept as text; row spacing is a double shown through ToString, so 7.5
            // appears as "7.5".
            drillWidth = airdrill.AirDrillWidth.ToString();
            rowSpacing = airdrill.RowSpacing.ToString();

            GetAirDrillTemplatesForManufacturer(manufacturer);
            GetDrillWidths();
            GetRowSpacings();

            foreach (var airdrillconfig in AirDrill_Manager.AirDrillConfigs(airdrill))
            {
                var airdrillconfigvm = new SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_ViewModel();
                airdrillconfigvm.SetAirDrillConfig(airdrill, airdrillconfig, dbinfo, this);
                AirDrillConfigs.Add(airdrillconfigvm);
            }

            UpdateAirDrillConfigs();
        }


        public void AirDrillconfigChildViewModel(SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_ViewModel airdrillconfigChildViewModel)
        {
            this.airdrillconfigChildViewModel = airdrillconfigChildViewModel;
        }


        //this command gets called when a combobox item is chosen for Model of AirDrill Model Template
        RelayCommand<ViewModelBaseWPF> chooseAirDrillModelTemplateCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseAirDrillModelTemplateCommand
        {
            get
            {
                return chooseAirDrillModelTemplateCommand ?? (chooseAirDrillModelTemplateCommand = new RelayCommand<ViewModelBaseWPF>(obj => ChooseAirDrillModelTemplateAction(obj)));
            }
        }


        async Task ChooseAirDrillModelTemplateAction(ViewModelBaseWPF airDrillTemplateViewModel)
        {

            //this ifstatement is only here because codeproject sample has it, the other ones that copied from have it too
            //not sure exactly what it is needed for, but copying just in case
            if (airDrillTemplateViewModel != null)
            {
                if (airDrillTemplateViewModel is SeedingEqLoadAirDrillTemplateDataViewModel)
                {
                    var vm = (SeedingEqLoadAirDrillTemplateDataViewModel)airDrillTemplateViewModel;

                    // The field is set instead of Model so the setter does not clear the template
                    // ID just chosen.
                    model = vm.Model;

                    //if the model changed we need to set the id as well
                    var airdrilltemplateid = vm.airdrilltemplate.AirDrillTemplateID;

                    // Saves when either the model or the template ID differs; picking the same
                    // template again saves nothing.
                    if (airdrill.Model != model || airdrill.AirDrillTemplateID != airdrilltemplateid)
                    {
                        //set and save airdrill model and id
                        airdrill.Model = model;
                        airdrill.AirDrillTemplateID = airdrilltemplateid;
                        airdrill.Save();
                    }

                    airdrilltemplate = vm.airdrilltemplate;

                    // Raised by hand because the backing field was set directly.
                    OnPropertyChanged("Model");


                    GetDrillWidths();
                    GetRowSpacings();

                    //updates pickerbrush in the AirDrillConfigs//

                    UpdateAirDrillConfigs();
                }
            }
        }



        //this command gets called when a combobox item is chosen for Width of AirDrill
        RelayCommand<ViewModelBaseWPF> chooseDrillWidthCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseDrillWidthCommand
        {
            get
            {
                return chooseDrillWidthCommand ?? (chooseDrillWidthCommand = new RelayCommand<ViewModelBaseWPF>(obj => ChooseDrillWidthAction(obj)));
            }
        }

        async Task ChooseDrillWidthAction(ViewModelBaseWPF vm)
        {
            //this ifstatement is only here because codeproject sample has it, the other ones that copied from have it too
            //not sure exactly what it is needed for, but copying just in case
            if (vm != null)
            {
                if (vm is UnLinkedComboBoxTextViewModel)
                {
                    var drillWidthvm = (UnLinkedComboBoxTextViewModel)vm;

                    // Goes through the property setter so the width is compared and saved to the
                    // record.
                    DrillWidth = drillWidthvm.Text;
                }
            }
        }

        //this command gets called when a combobox item is chosen for Row Spacing
        RelayCommand<ViewModelBaseWPF> chooseRowSpacingCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseRowSpacingCommand
        {
            get
            {
                return chooseRowSpacingCommand ?? (chooseRowSpacingCommand = new RelayCommand<ViewModelBaseWPF>(obj => ChooseRowSpacingAction(obj)));
            }
        }

        async Task ChooseRowSpacingAction(ViewModelBaseWPF vm)
        {
            //this ifstatement is only here because codeproject sample has it, the other ones that copied from have it too
            //not sure exactly what it is needed for, but copying just in case
            if (vm != null)
            {
                if (vm is UnLinkedComboBoxTextViewModel)
                {
                    var drillWidthvm = (UnLinkedComboBoxTextViewModel)vm;

                    // Goes through the setter so spaces are stripped and the value is checked
                    // before saving.
                    RowSpacing = drillWidthvm.Text;
                }
            }
        }
        DelegateCommand addAirDrillConfigCommand = null;
        public DelegateCommand AddAirDrillConfigCommand
        {
            get {
                return addAirDrillConfigCommand ?? (addAirDrillConfigCommand = new DelegateCommand(AddAirDrillConfigAction));
            }
        }

        /// <summary>
        /// The config is saved first so it has a stored row tied to this drill before its view
        /// model is built.
        /// </summary>
        private void AddAirDrillConfigAction()
        {
            var airdrillconfig = new AirDrillConfig(dbinfo);
            airdrillconfig.AirDrillID = airdrill.AirDrillID;
            airdrillconfig.Save();

            var airdrillconfigvm = new SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_ViewModel();
            airdrillconfigvm.SetAirDrillConfig(airdrill, airdrillconfig, dbinfo, this);
            AirDrillConfigs.Add(airdrillconfigvm);
        }

        //this function gets all the data for the airdrill templates without packers, the packers getting loaded when a template is chosen
        void GetAllAirDrillTemplates()
        {
            //takes the databaserows of the airdrill templates and places them into viewmodels
            foreach (var template in AirDrillTemplate_Manager.AirDrillTemplates(dbinfo, false))
            {
                // Templates are loaded without packers, which keeps the full list light; packers
                // are loaded only for the chosen template.
                SeedingEqLoadAirDrillTemplateDataViewModel airdrilltemplate = new SeedingEqLoadAirDrillTemplateDataViewModel();

                //this loads airdrill data without packers
                airdrilltemplate.LoadAirDrillTemplateInfoData(template);

                AllAirDrillTemplateViewModels.Add(airdrilltemplate);
            }

            GetManufacturersFromAllAirDrillTemplates();


        }

        //this function sorts out all the of the manufacturers for the airdrill templates
        void GetManufacturersFromAllAirDrillTemplates()
        {
            //clear manufacturer list
            AirDrillManufacturers.Clear();


            //this takes a group of data and arranges it in an alphabetical list          
            var manufacturers = AllAirDrillTemplateViewModels.GroupBy(manu => manu.Manufacturer).Select(newGroup => newGroup.Key).ToList();
            // Grouping by Manufacturer removes duplicates, so each maker appears once, in sorted
            // order.
            manufacturers.Sort();

            foreach (var item in manufacturers)
            {
                this.AirDrillManufacturers.Add(item);
            }
        }

        //gets the airdrill templates for the manufacurer and puts these template viewmodels in the airdrillModelTemplates
        //so the model combobox can use them
        void GetAirDrillTemplatesForManufacturer(string manufacturer)
        {
            //clear the model combobox data
            ViewModelBase_Manager.ClearBindingList(AirDrillModelTemplates);
            foreach (var newtemplate in AllAirDrillTemplateViewModels)
            {
                // Exact, case-sensitive match; a typed manufacturer that differs only in case or
                // spacing gets no models.
                if (newtemplate.airdrilltemplate.Manufacturer == manufacturer)
                {
                    this.AirDrillModelTemplates.Add(newtemplate);
                }
            }
        }

        void GetDrillWidths()
        {
            //clear drillwidths
            DrillWidths.Clear();

            if (this.airdrilltemplate != null)
            {               
                // The template keeps its options as one comma-separated string; "60,70" gives two
                // entries. An empty string still gives one empty entry, and spaces after commas
                // are kept.
                var drillwidths = this.airdrilltemplate.DrillWidths.Split(',').ToList();

                foreach (var width in drillwidths)
                {
                    this.DrillWidths.Add(new UnLinkedComboBoxTextViewModel(width));
                }
            }
        }

        void GetRowSpacings()
        {
            ViewModelBase_Manager.ClearBindingList(RowSpacings);

            if (this.airdrilltemplate != null)
            {              
                // Same split as widths; any spaces in an entry are later removed by the RowSpacing
                // setter.
                var rowspacings = this.airdrilltemplate.RowSpacings.Split(',').ToList();

                foreach (var spacing in rowspacings)
                {
                    this.RowSpacings.Add(new UnLinkedComboBoxTextViewModel(spacing));
                }
            }
        }

        //Dispose:
        public override void Dispose()
        {
            // Lists are cleared through ViewModelBase_Manager before the base dispose; the
            // manufacturer list is only a list of strings and is left as it is.
            ViewModelBase_Manager.ClearBindingList(AirDrillConfigs);

            ViewModelBase_Manager.ClearBindingList(AllAirDrillTemplateViewModels);
            ViewModelBase_Manager.ClearBindingList(AirDrillModelTemplates);
            ViewModelBase_Manager.ClearBindingList(DrillWidths);
            ViewModelBase_Manager.ClearBindingList(RowSpacings);

            base.Dispose();
        }
    }
}

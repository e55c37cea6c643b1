/*
 * Backs a WPF screen that collects settings for generating variable-rate prescriptions for one
 * farm and hands them to a VariableRatePrescriptionGenerator. Construction only stores the
 * navigators and creates empty bound lists. SetApp must then be called to attach the app and farm,
 * fill the seed rate choices, crop years, fertility plans, land forms and equipment, and set
 * CropYear, whose setter reloads the crop planting rows. While subscribed, notifications from
 * App.crNotificationSource keep the planting and equipment rows in step with database changes. The
 * generate command copies the current selections and option strings into a new generator,
 * validates it and opens a result tab, while the edit commands open other tabs through the stored
 * navigators.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.VariableRate;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    /// <summary>
    /// Each instance holds the state of one farm once SetApp has run. The list-valued properties
    /// are BindingLists, so the view is told about rows being added and removed as well as about
    /// property changes.
    /// </summary>
    [SRDITransient]
    public class VariableRatePrescriptionGenerationView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Tells the base class which WPF view displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(VariableRatePrescriptionGenerationView);
        }


        #region Data Fields
        /// <summary>
        /// Navigators used only by the edit, configure and generate commands to open other tabs in
        /// TabbedView.
        /// </summary>
        readonly CompanyLandFormsView_TabNavigator _companyLandFormsViewTabNavigator;
        readonly CompanyVRCropTypeView_TabNavigator _companyVRCropTypeViewTabNavigator;
        readonly FarmCropPlantingsOverViewTabNavigator _farmCropPlantingsOverViewTabNavigator;
        readonly FarmVariableRateSettingsView_TabNavigator _farmVariableRateSettingsViewTabNavigator;
        readonly FertilityPlanEditor_TabNavigator _fertilityPlanEditorTabNavigator;
        readonly FertilizingEquipment_View_TabNavigator _fertilizingEquipmentViewTabNavigator;
        readonly SeedRateCalculator_TabNavigator _seedRateCalculatorTabNavigator;
        readonly SeedingEquipmentListView_TabNavigator _seedingEquipmentListViewTabNavigator;
        readonly VariableRatePrescriptionGenerationResultView_TabNavigator _variableRatePrescriptionGenerationResultViewTabNavigator;
        /// <summary>
        /// Supplies crop settings both for the app user's company and for the farm owner's company
        /// when prescriptions are generated.
        /// </summary>
        readonly CompanyCropSetting_Manager _companyCropSettingManager;
        /// <summary>
        /// Assigned in SetApp. Most loaders, handlers and commands read it, so SetApp must run
        /// before CropYear is set, before any command runs and before any notification arrives.
        /// </summary>
        Farm_Desktop farm;
        /// <summary>
        /// Its Contact.Company is the app user's company. GetSeedRateTypes compares it with the
        /// farm owner's company, and it is also used for land-form editing, seed rate defaults and
        /// fertilizer limits.
        /// </summary>
        ClientDeviceUser clientDeviceUser;
        #endregion Data Fields


        #region Constructor
        /// <summary>
        /// Only stores the collaborators and creates the bound lists. Farm and App stay unset, so
        /// the planting, equipment, plan and land-form lists remain empty until SetApp fills them.
        /// </summary>
        public VariableRatePrescriptionGenerationView_ViewModel(
            ClientDeviceUser clientDeviceUser,
            CompanyLandFormsView_TabNavigator companyLandFormsViewTabNavigator,
            CompanyVRCropTypeView_TabNavigator companyVRCropTypeViewTabNavigator,
            FarmCropPlantingsOverViewTabNavigator farmCropPlantingsOverViewTabNavigator,
            FarmVariableRateSettingsView_TabNavigator farmVariableRateSettingsViewTabNavigator,
            FertilityPlanEditor_TabNavigator fertilityPlanEditorTabNavigator,
            FertilizingEquipment_View_TabNavigator fertilizingEquipmentViewTabNavigator,
            SeedRateCalculator_TabNavigator seedRateCalculatorTabNavigator,
            SeedingEquipmentListView_TabNavigator seedingEquipmentListViewTabNavigator,
            VariableRatePrescriptionGenerationResultView_TabNavigator variableRatePrescriptionGenerationResultViewTabNavigator,
            CompanyCropSetting_Manager companyCropSettingManager
            )
        {
            this.clientDeviceUser = clientDeviceUser;
            this._companyLandFormsViewTabNavigator = companyLandFormsViewTabNavigator;
            this._companyVRCropTypeViewTabNavigator = companyVRCropTypeViewTabNavigator;
            this._farmCropPlantingsOverViewTabNavigator = farmCropPlantingsOverViewTabNavigator;
            this._farmVariableRateSettingsViewTabNavigator = farmVariableRateSettingsViewTabNavigator;
            this._fertilityPlanEditorTabNavigator = fertilityPlanEditorTabNavigator;
            this._fertilizingEquipmentViewTabNavigator = fertilizingEquipmentViewTabNavigator;
            this._seedRateCalculatorTabNavigator = seedRateCalculatorTabNavigator;
            this._seedingEquipmentListViewTabNavigator = seedingEquipmentListViewTabNavigator;
            this._variableRatePrescriptionGenerationResultViewTabNavigator = variableRatePrescriptionGenerationResultViewTabNavigator;
            this._companyCropSettingManager = companyCropSettingManager;


            // Created here, empty, so bindings see non-null lists before SetApp runs. CropYears is
            // filled later, in SetApp.
            CropPlantingViewModels = new BindingList<VariableRatePrescriptionGenerationView_CropPlanting_ViewModel>();
            CropYears = new BindingList<int>();
            // Seasons is a fixed two-item list, and SetApp selects Spring from it.
            Seasons = new BindingList<string>();
            Seasons.Add("Spring");
            Seasons.Add("Fall");
            // Filled for each farm by GetSeedRateTypes, because its entries depend on the farm
            // owner's company.
            SeedRateTypes = new BindingList<VariableRatePrescriptionGenerationView_SeedRateType>();
            // The fertilizer and yield goal choices are fixed strings. The selected string is
            // passed to the generator unchanged.
            FertilizerRateTypes = new BindingList<string>();
            FertilizerRateTypes.Add("Standard");
            FertilizerRateTypes.Add("Modified");
            FertilizerRateTypes.Add("Default");
            YieldGoalRateTypes = new BindingList<string>();
            YieldGoalRateTypes.Add("Standard");
            YieldGoalRateTypes.Add("Modified");
            YieldGoalRateTypes.Add("Default");
            SeedingEquipmentViewModels = new BindingList<VariableRatePrescriptionGenerationView_Equipment_ViewModel>();
            FertilizingEquipmentViewModels = new BindingList<VariableRatePrescriptionGenerationView_Equipment_ViewModel>();
            FertilityPlanViewModels = new BindingList<VariableRatePrescriptionGenerationView_FertilityPlan_ViewModel>();
            LandFormModViewModels = new BindingList<VariableRatePrescriptionGenerationView_LandForm_ViewModel>();
        }
        #endregion Constructor

        /// <summary>
        /// Rebuilds the seed rate choices for the current farm, so farm must already be set. The
        /// second argument of each entry is one of the value codes that ConfigureSeedRatesAction
        /// tests SeedRateType against.
        /// </summary>
        private void GetSeedRateTypes()
        {
            Company appUserCompany = clientDeviceUser.Contact.Company;
            // Loads the farm owner's company by ID from the farm's database so that its ID and
            // name can be compared and shown.
            Company farmGrowerCompany = new Company(farm.DBInfo, farm.OwnedByCompanyID);
            ViewModelBase_Manager.ClearBindingList(SeedRateTypes);

            // TKW is always the first entry and is selected at the end of the method.
            VariableRatePrescriptionGenerationView_SeedRateType srtTKW = new VariableRatePrescriptionGenerationView_SeedRateType("TKW", "TKW");
            SeedRateTypes.Add(srtTKW);
            // The app user's company defaults are offered only when that company differs from the
            // farm owner's. When both are the same company, the GrowerDefaults entry already
            // covers it, so the list holds three entries instead of four.
            if (farmGrowerCompany.CompanyID != appUserCompany.CompanyID)
            {
                SeedRateTypes.Add(new VariableRatePrescriptionGenerationView_SeedRateType(
                    string.Format("Default-{0}", appUserCompany.CompanyName),
                    "UserCompanyDefaults"));
            }
            SeedRateTypes.Add(new VariableRatePrescriptionGenerationView_SeedRateType(
                string.Format("Default-{0}", farmGrowerCompany.CompanyName),
                "GrowerDefaults"));
            SeedRateTypes.Add(new VariableRatePrescriptionGenerationView_SeedRateType(
                string.Format("Farm System-{0}", farmGrowerCompany.CompanyName),
                "GrowerSystem"));

            // Selecting through the property also sets SeedRateType to the entry's value, which in
            // turn updates ShowSeedLotColumn.
            this.SeedRateTypeSelected = srtTKW;

        }

        /// <summary>
        /// Binds this view model to an app and a farm and loads everything the screen shows. App
        /// and farm are assigned first because GetSeedRateTypes, the CropYear setter and the other
        /// loaders all read them.
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm)
        {
            this.App = app;
            this.farm = farm;

            FarmName = farm.FarmName;
            YearListVisible = false;
            HeaderText = string.Format("Generate Prescriptions-{0}", farm.FarmName);
            // Read now but applied last, after all the loaders, to ShowFertilizingEquipment.
            var isAdministrator = this.clientDeviceUser.IsAdministrator;

            GetSeedRateTypes();

            this.CropYears.Clear();
            Farm_Manager.CropYearsPlanted(farm);

            // The year list is relative to the clock. With current year Y it holds Y+1, Y, Y-1 and
            // Y-2, in that order, and Y is selected.
            var currentYear = DateTime.Now.Year;

            this.CropYears.Add(currentYear + 1);
            this.CropYears.Add(currentYear + 0);
            this.CropYears.Add(currentYear - 1);
            this.CropYears.Add(currentYear - 2);
            // This assignment loads the crop planting rows through the CropYear setter.
            this.CropYear = currentYear;

            // Resets the season to Spring on every SetApp call, whatever was chosen before.
            this.Season = "Spring";
            // Each loader clears its own list before refilling it, so calling SetApp again does
            // not duplicate rows.
            GetFertilityPlans();
            GetLandFormMods();
            GetSeedingEquipment();
            GetFertilizingEquipment();

            ShowFertilizingEquipment = isAdministrator;
        }

        /// <summary>
        /// Wraps each of the farm's fertility plans in a row view model and preselects the first
        /// one. When the farm has no plans, the selection becomes null and the generator later
        /// receives a null plan.
        /// </summary>
        private void GetFertilityPlans()
        {
            ViewModelBase_Manager.ClearBindingList<VariableRatePrescriptionGenerationView_FertilityPlan_ViewModel>(FertilityPlanViewModels);
            foreach (var fp in Farm_Manager.FertilityPlans(farm))
            {
                FertilityPlanViewModels.Add(new VariableRatePrescriptionGenerationView_FertilityPlan_ViewModel(fp));
            }
            if (FertilityPlanViewModels.Count > 0)
            {
                SelectedFertilityPlan = FertilityPlanViewModels[0];
            }
            else
            {
                SelectedFertilityPlan = null;
            }
        }

        /// <summary>
        /// Land forms come from the app user's company through App.NavigationState, not from the
        /// farm owner's company, so App must be set. The first land form is preselected, and the
        /// selection is null when the list is empty.
        /// </summary>
        private void GetLandFormMods()
        {
            ViewModelBase_Manager.ClearBindingList(LandFormModViewModels);
            foreach (var lfm in Company_Manager.CompanyLandForms(this.App.NavigationState.ClientDeviceUser.Contact.Company))
            {
                LandFormModViewModels.Add(new VariableRatePrescriptionGenerationView_LandForm_ViewModel(lfm));
            }
            if (LandFormModViewModels.Count > 0)
            {
                SelectedLandFormMod = LandFormModViewModels[0];
            }
            else
            {
                SelectedLandFormMod = null;
            }
        }

        /// <summary>
        /// Lists the farm's air seeders. Each row receives this view model as its parent, and
        /// nothing is preselected here; each row's EquipmentSelected flag decides whether
        /// GeneratePrescriptionsAction includes it.
        /// </summary>
        private void GetSeedingEquipment()
        {
            ViewModelBase_Manager.ClearBindingList(SeedingEquipmentViewModels);
            foreach (Equipment eq in Farm_Manager.AirSeeders(farm))
            {
                VariableRatePrescriptionGenerationView_Equipment_ViewModel eq_viewmodel = new VariableRatePrescriptionGenerationView_Equipment_ViewModel(this);
                eq_viewmodel.setEquipment(this.App, eq);
                SeedingEquipmentViewModels.Add(eq_viewmodel);
            }
        }

        /// <summary>
        /// Works the same way as GetSeedingEquipment, but lists the farm's fertilizer applicators
        /// in the second equipment list.
        /// </summary>
        private void GetFertilizingEquipment()
        {
            ViewModelBase_Manager.ClearBindingList(FertilizingEquipmentViewModels);
            foreach (Equipment eq in Farm_Manager.FertilizerApplicators(farm))
            {
                VariableRatePrescriptionGenerationView_Equipment_ViewModel eq_viewmodel = new VariableRatePrescriptionGenerationView_Equipment_ViewModel(this);
                eq_viewmodel.setEquipment(this.App, eq);
                FertilizingEquipmentViewModels.Add(eq_viewmodel);
            }
        }

        /// <summary>
        /// Reassigning CropYear to its own value re-runs the setter, which reloads the planting
        /// rows for the same year and raises the CropYear change.
        /// </summary>
        public void RefreshData()
        {
            this.CropYear = this.CropYear;
        }

        /// <summary>
        /// Replaces the planting rows with the farm's plantings for the given year. Any checkbox
        /// selections made on the old rows are lost.
        /// </summary>
        private void GetCropPlantings(int cropyear)
        {
            ViewModelBase_Manager.ClearBindingList(CropPlantingViewModels);

            farm.Fields();
            List<CropPlanting> cropPlantings = Farm_Manager.GetCropPlantingsForCropYear(farm, cropyear);
            // Uses the CropPlanting type's default ordering. Rows that On_CropPlanting_Event adds
            // later are appended at the end instead of being placed in this order.
            cropPlantings.Sort();

            foreach (CropPlanting cropPlanting in cropPlantings)
            {
                VariableRatePrescriptionGenerationView_CropPlanting_ViewModel cropPlanting_ViewModel = new VariableRatePrescriptionGenerationView_CropPlanting_ViewModel();
                cropPlanting_ViewModel.setCropPlanting(this.App, cropPlanting);
                CropPlantingViewModels.Add(cropPlanting_ViewModel);
            }
        }
        #region Bound Properties

        // CropYear
        int cropYear;


        // Season
        string season = "Spring";
        /// <summary>
        /// Copied into the generator as it stands; it is not checked against the Seasons list.
        /// </summary>
        public string Season
        {
            get { return season; }
            set
            {
                season = value;
                OnPropertyChanged("Season");
            }
        }

        // FarmName
        string farmName = "";
        /// <summary>
        /// Set from the farm in SetApp, shown in the view and passed to the generator.
        /// </summary>
        public string FarmName
        {
            get { return farmName; }
            set
            {
                farmName = value;
                OnPropertyChanged("FarmName");
            }
        }

        // Crop Plantings
        public BindingList<VariableRatePrescriptionGenerationView_CropPlanting_ViewModel> CropPlantingViewModels { get; set; }

        // Crop Years
        public BindingList<int> CropYears { get; set; }
        /// <summary>
        /// Every assignment, even of the same value, clears and reloads the planting rows before
        /// notifying the view. EditFarmCropsAction and ConfigureSeedRatesAction also pass this year
        /// on to the tabs they open.
        /// </summary>
        public int CropYear
        {
            get { return cropYear; }
            set
            {
                cropYear = value;
                GetCropPlantings(cropYear);
                OnPropertyChanged("CropYear");
            }
        }

        //Seasons
        public BindingList<string> Seasons { get; set; }


        // Seed Rate Type
        string seedRateType = "Default";
        /// <summary>
        /// Holds a value code such as TKW, UserCompanyDefaults, GrowerDefaults or GrowerSystem, and
        /// is set through SeedRateTypeSelected. The field's initial value, Default, matches no
        /// branch in ConfigureSeedRatesAction.
        /// </summary>
        public string SeedRateType
        {
            get { return seedRateType; }
            set
            {
                seedRateType = value;
                OnPropertyChanged("SeedRateType");

                // This is a really gross hack to automatically hide the seed lot #'s column
                // when the seed rate type is changed from TKW.
                if (seedRateType == "TKW")
                {
                    // The seed lot column is visible only while SeedRateType is exactly TKW; every
                    // other code hides it.
                    ShowSeedLotColumn = true;
                }
                else
                {
                    ShowSeedLotColumn = false;
                }
            }
        }

        bool showSeedLotColumn = false;
        public bool ShowSeedLotColumn
        {
            get { return showSeedLotColumn; }
            set
            {
                showSeedLotColumn = value;
                OnPropertyChanged("ShowSeedLotColumn");
            }
        }
        public BindingList<VariableRatePrescriptionGenerationView_SeedRateType> SeedRateTypes { get; set; }

        private VariableRatePrescriptionGenerationView_SeedRateType seedRateTypeSelected;
        /// <summary>
        /// The value must not be null, because the setter reads its SeedRateTypeValue. SeedRateType
        /// and ShowSeedLotColumn are updated before this property's own change is raised.
        /// </summary>
        public VariableRatePrescriptionGenerationView_SeedRateType SeedRateTypeSelected
        {
            get { return this.seedRateTypeSelected; }
            set
            {
                this.seedRateTypeSelected = value;
                this.SeedRateType = this.seedRateTypeSelected.SeedRateTypeValue;
                RaisePropertyChanged("SeedRateTypeSelected");
            }
        }

        // Seed Rate Modifier
        string seedRateModifier = "Modified";
        public string SeedRateModifier
        {
            get { return seedRateModifier; }
            set
            {
                seedRateModifier = value;
                OnPropertyChanged("SeedRateModifier");
            }
        }

        string fertilizerRateType = "Modified";
        /// <summary>
        /// Starts as Modified and is passed to the generator unchanged.
        /// </summary>
        public string FertilizerRateType
        {
            get { return fertilizerRateType; }
            set
            {
                fertilizerRateType = value;
                OnPropertyChanged("FertilizerRateType");
            }
        }
        public BindingList<string> FertilizerRateTypes { get; set; }

        public BindingList<string> YieldGoalRateTypes { get; set; }
        string yieldGoalRateType = "Standard";
        /// <summary>
        /// Starts as Standard and is passed to the generator unchanged.
        /// </summary>
        public string YieldGoalRateType
        {
            get { return yieldGoalRateType; }
            set
            {
                yieldGoalRateType = value;
                OnPropertyChanged("YieldGoalRateType");
            }
        }

        bool showFertilizingEquipment = false;
        /// <summary>
        /// Set in SetApp from the user's IsAdministrator flag, so it is false for
        /// non-administrators.
        /// </summary>
        public bool ShowFertilizingEquipment
        {
            get { return showFertilizingEquipment; }
            set
            {
                showFertilizingEquipment = value;
                OnPropertyChanged("ShowFertilizingEquipment");
            }
        }

        #region Select Equipment
        public BindingList<VariableRatePrescriptionGenerationView_Equipment_ViewModel> SeedingEquipmentViewModels { get; set; }
        public BindingList<VariableRatePrescriptionGenerationView_Equipment_ViewModel> FertilizingEquipmentViewModels { get; set; }
        #endregion

        // Fertility Plan
        public BindingList<VariableRatePrescriptionGenerationView_FertilityPlan_ViewModel> FertilityPlanViewModels { get; set; }
        VariableRatePrescriptionGenerationView_FertilityPlan_ViewModel selectedFertilityPlan = null;
        /// <summary>
        /// Chosen by GetFertilityPlans or by the view. GeneratePrescriptionsAction and
        /// EditFertilityPlanAction read the backing field and both accept null.
        /// </summary>
        public VariableRatePrescriptionGenerationView_FertilityPlan_ViewModel SelectedFertilityPlan
        {
            get { return selectedFertilityPlan; }
            set
            {
                selectedFertilityPlan = value;
            }
        }


        // LandForm
        public BindingList<VariableRatePrescriptionGenerationView_LandForm_ViewModel> LandFormModViewModels { get; set; }
        VariableRatePrescriptionGenerationView_LandForm_ViewModel selectedLandFormMod = null;
        /// <summary>
        /// Chosen by GetLandFormMods or by the view. GeneratePrescriptionsAction and
        /// EditLandFormsAction read the backing field and both accept null.
        /// </summary>
        public VariableRatePrescriptionGenerationView_LandForm_ViewModel SelectedLandFormMod
        {
            get { return selectedLandFormMod; }
            set
            {
                selectedLandFormMod = value;
            }
        }

        /// <summary>
        /// True only when neither fertilizer nor seed columns are populated. With the initial
        /// values (fertilizer on, seed off) it stays false.
        /// </summary>
        private void RefreshShowAllBlankLabel()
        {
            this.ShowAllBlankLabel = !populateColumnFertilizer && !populateColumnSeed;
        }
        bool showAllBlankLabel = false;
        public bool ShowAllBlankLabel
        {
            get { return showAllBlankLabel; }
            set
            {
                showAllBlankLabel = value;
                OnPropertyChanged("ShowAllBlankLabel");
            }
        }

        /// <summary>
        /// Like every command property in this class, the command is created on first read and
        /// cached, so all bindings share one instance.
        /// </summary>
        ICommand addToMultipleFieldsCommand = null;
        public ICommand AddToMultipleFieldsCommand
        {
            get
            {
                return addToMultipleFieldsCommand ??= new DelegateCommand(() => { AddToMultipleFieldsAction(); });
            }
        }

        #endregion
        /// <summary>
        /// This intentionally left blank.
        /// </summary>
        private void AddToMultipleFieldsAction()
        {
        }

        #region YearPicking
        /// <summary>
        /// Toggled by PickYearCommand and closed after a year is picked; SetApp starts it hidden.
        /// </summary>
        bool yearListVisible;
        public bool YearListVisible
        {
            get
            {
                return this.yearListVisible;
            }
            set
            {
                this.yearListVisible = value;
                this.OnPropertyChanged("YearListVisible");
            }
        }

        ICommand pickYearCommand = null;
        public ICommand PickYearCommand
        {
            get
            {
                return pickYearCommand ??= new DelegateCommand(() => { PickYearButtonPressed(); });
            }
        }

        public void PickYearButtonPressed()
        {
            this.YearListVisible = !YearListVisible;
        }

        /// <summary>
        /// Each execution passes the chosen year to YearSelectedButtonPressed.
        /// </summary>
        RelayCommand<int>? yearSelectedCommand = null;
        public RelayCommand<int> YearSelectedCommand
        {
            get
            {
                return this.yearSelectedCommand ??=
                new RelayCommand<int>(
                    YearSelectedButtonPressed
                );
            }
        }

        /// <summary>
        /// Assigns CropYear, whose setter loads the plantings for the chosen year. The Add event
        /// filter and the generator then use the same year.
        /// </summary>
        private async Task YearSelectedButtonPressed(int cropYear)
        {
            this.CropYear = cropYear;
            // Closes the year list once the new year's plantings have been loaded.
            this.YearListVisible = false;
        }

        #endregion YearPicking

        #region Event Handlers

        /// <summary>
        /// The SubscribedToEvents guard stops handlers from being added twice. WeakEventManager
        /// holds this view model weakly, so the notification source does not keep it alive. App
        /// must be set, because App.crNotificationSource is read here.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CropPlantingVariety_EventArgs>.AddHandler(App.crNotificationSource, "CropPlantingVariety_Event", On_CropPlantingVariety_Event);
                WeakEventManager<CREventSource, CropPlanting_EventArgs>.AddHandler(App.crNotificationSource, "CropPlanting_Event", On_CropPlanting_Event);
                WeakEventManager<CREventSource, Equipment_EventArgs>.AddHandler(App.crNotificationSource, "Equipment_Event", On_Equipment_Event);
                WeakEventManager<CREventSource, AirDrill_EventArgs>.AddHandler(App.crNotificationSource, "AirDrill_Event", On_AirDrill_Event);
                WeakEventManager<CREventSource, AirCart_EventArgs>.AddHandler(App.crNotificationSource, "AirCart_Event", On_AirCart_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the same five handlers, but only when subscribed. base.UnsubscribeEvents runs
        /// either way.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CropPlantingVariety_EventArgs>.RemoveHandler(App.crNotificationSource, "CropPlantingVariety_Event", On_CropPlantingVariety_Event);
                WeakEventManager<CREventSource, CropPlanting_EventArgs>.RemoveHandler(App.crNotificationSource, "CropPlanting_Event", On_CropPlanting_Event);
                WeakEventManager<CREventSource, Equipment_EventArgs>.RemoveHandler(App.crNotificationSource, "Equipment_Event", On_Equipment_Event);
                WeakEventManager<CREventSource, AirDrill_EventArgs>.RemoveHandler(App.crNotificationSource, "AirDrill_Event", On_AirDrill_Event);
                WeakEventManager<CREventSource, AirCart_EventArgs>.RemoveHandler(App.crNotificationSource, "AirCart_Event", On_AirCart_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Any variety event for a planting reloads the rows that show that planting, whatever the
        /// event's verb.
        /// </summary>
        public void On_CropPlantingVariety_Event(object Source, CropPlantingVariety_EventArgs args)
        {
            UpdateRowsMatchingCropPlantingID(args.CropPlantingID);
        }

        /// <summary>
        /// Update events reload the matching rows. Create events add a row only when the event is
        /// for this farm and for the year currently in CropYear. All other verbs are ignored.
        /// </summary>
        public void On_CropPlanting_Event(object Source, CropPlanting_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                UpdateRowsMatchingCropPlantingID(args.CropPlantingID);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                if (args.FarmID == farm.FarmID && args.CropYear == cropYear) //only consider inserts for this crop year
                {
                    // Loaded from the farm's database by ID, and a row is added only if the record
                    // exists there.
                    CropPlanting newCropPlanting = new CropPlanting(farm.DBInfo, args.CropPlantingID);
                    if (newCropPlanting.ExistsInDatabase)
                    {
                        VariableRatePrescriptionGenerationView_CropPlanting_ViewModel newViewModel = new VariableRatePrescriptionGenerationView_CropPlanting_ViewModel();
                        newViewModel.setCropPlanting(App, newCropPlanting);
                        List<string> fieldNames = new List<string>();
                        foreach (VariableRatePrescriptionGenerationView_CropPlanting_ViewModel x in CropPlantingViewModels)
                        {
                            fieldNames.Add(x.FieldName);
                        }
                        fieldNames.Add(newViewModel.FieldName);
                        // Appended at the end rather than in sorted position, and added even if a
                        // row for the same planting is already listed.
                        CropPlantingViewModels.Add(newViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Update refreshes matching rows in both equipment lists. Delete removes and disposes
        /// them. Add routes the new item by its equipment type.
        /// </summary>
        public void On_Equipment_Event(object Source, Equipment_EventArgs args)
        {
            // The same equipment ID is checked in both lists, since a matching row can sit in
            // either one.
            if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                foreach (VariableRatePrescriptionGenerationView_Equipment_ViewModel eq in SeedingEquipmentViewModels)
                {
                    if (eq.EquipmentID == args.EquipmentID)
                    {
                        eq.Reload();
                    }
                }
                foreach (VariableRatePrescriptionGenerationView_Equipment_ViewModel eq in FertilizingEquipmentViewModels)
                {
                    if (eq.EquipmentID == args.EquipmentID)
                    {
                        eq.Reload();
                    }
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // Matches are collected first and removed afterwards, because removing from a
                // BindingList while a foreach enumerates it throws InvalidOperationException. Each
                // removed row is also disposed.
                List<VariableRatePrescriptionGenerationView_Equipment_ViewModel> eqToBeRemoved = new List<VariableRatePrescriptionGenerationView_Equipment_ViewModel>();
                foreach (VariableRatePrescriptionGenerationView_Equipment_ViewModel eq in SeedingEquipmentViewModels)
                {
                    if (eq.EquipmentID == args.EquipmentID)
                    {
                        eqToBeRemoved.Add(eq);
                    }
                }
                foreach (VariableRatePrescriptionGenerationView_Equipment_ViewModel eq in eqToBeRemoved)
                {
                    SeedingEquipmentViewModels.Remove(eq);
                    eq.Dispose();
                }

                // A fresh list repeats the same two-pass removal for the fertilizing equipment
                // rows.
                eqToBeRemoved = new List<VariableRatePrescriptionGenerationView_Equipment_ViewModel>();
                foreach (VariableRatePrescriptionGenerationView_Equipment_ViewModel eq in FertilizingEquipmentViewModels)
                {
                    if (eq.EquipmentID == args.EquipmentID)
                    {
                        eqToBeRemoved.Add(eq);
                    }
                }
                foreach (VariableRatePrescriptionGenerationView_Equipment_ViewModel eq in eqToBeRemoved)
                {
                    FertilizingEquipmentViewModels.Remove(eq);
                    eq.Dispose();
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // The new equipment is loaded from the farm's database and routed by its exact
                // EquipmentType string. A type that matches neither Fertilizer Applicator nor Air
                // Seeder is not added to either list.
                Equipment ae = new Equipment(farm.DBInfo, args.EquipmentID);
                if (ae.EquipmentType == "Fertilizer Applicator")
                {
                    VariableRatePrescriptionGenerationView_Equipment_ViewModel eq_viewmodel = new VariableRatePrescriptionGenerationView_Equipment_ViewModel(this);
                    eq_viewmodel.setEquipment(App, ae);
                    FertilizingEquipmentViewModels.Add(eq_viewmodel);
                }
                else if (ae.EquipmentType == "Air Seeder")
                {
                    VariableRatePrescriptionGenerationView_Equipment_ViewModel eq_viewmodel = new VariableRatePrescriptionGenerationView_Equipment_ViewModel(this);
                    eq_viewmodel.setEquipment(App, ae);
                    SeedingEquipmentViewModels.Add(eq_viewmodel);
                }
            }
        }

        public void On_AirDrill_Event(object Source, AirDrill_EventArgs args)
        {
            foreach (VariableRatePrescriptionGenerationView_Equipment_ViewModel eq in SeedingEquipmentViewModels)
            {
            }
        }

        public void On_AirCart_Event(object Source, AirCart_EventArgs args)
        {
        }

        /// <summary>
        /// The Where query is evaluated lazily by the foreach. Every row with the given planting ID
        /// is reloaded, and when no row matches, nothing happens.
        /// </summary>
        private void UpdateRowsMatchingCropPlantingID(Guid cropPlantingID)
        {
            var matchingRows = CropPlantingViewModels.Where(t => t.CropPlantingID == cropPlantingID);
            if (matchingRows != null)
            {
                foreach (VariableRatePrescriptionGenerationView_CropPlanting_ViewModel my in matchingRows)
                {
                    my.Reload();
                }
            }
        }
        #endregion Event Handlers

        #region CropPlanting Select Buttons
        ICommand selectAllCommand = null;
        public ICommand SelectAllCommand
        {
            get
            {
                return selectAllCommand ??= new DelegateCommand(() => { SelectAllAction(); });
            }
        }
        /// <summary>
        /// Marks every loaded planting row as selected. Like the other select commands, it acts
        /// only on the rows currently loaded for CropYear.
        /// </summary>
        private void SelectAllAction()
        {
            foreach (var cropPlanting in CropPlantingViewModels)
            {
                cropPlanting.CropPlantingSelected = true;
            }
        }

        ICommand selectNoneCommand = null;
        public ICommand SelectNoneCommand
        {
            get
            {
                return selectNoneCommand ??= new DelegateCommand(() => { SelectNoneAction(); });
            }
        }
        /// <summary>
        /// Clears the selection on every loaded planting row.
        /// </summary>
        private void SelectNoneAction()
        {
            foreach (var cropPlanting in CropPlantingViewModels)
            {
                cropPlanting.CropPlantingSelected = false;
            }
        }

        ICommand selectCanolaOnlyCommand = null;
        public ICommand SelectCanolaOnlyCommand
        {
            get
            {
                return selectCanolaOnlyCommand ??= new DelegateCommand(() => { SelectCanolaOnlyAction(); });
            }
        }
        /// <summary>
        /// Sets each row's selection to its IsCanola flag, so rows that are not canola are
        /// deselected rather than left as they were. The cereal and pulse commands below work the
        /// same way with IsCereal and IsPulse.
        /// </summary>
        private void SelectCanolaOnlyAction()
        {
            foreach (var cropPlanting in CropPlantingViewModels)
            {
                cropPlanting.CropPlantingSelected = cropPlanting.IsCanola;
            }
        }

        ICommand selectCerealsOnlyCommand = null;
        public ICommand SelectCerealsOnlyCommand
        {
            get
            {
                return selectCerealsOnlyCommand ??= new DelegateCommand(() => { SelectCerealsOnlyAction(); });
            }
        }
        private void SelectCerealsOnlyAction()
        {
            foreach (var cropPlanting in CropPlantingViewModels)
            {
                cropPlanting.CropPlantingSelected = cropPlanting.IsCereal;
            }
        }

        ICommand selectPulseOnlyCommand = null;
        public ICommand SelectPulseOnlyCommand
        {
            get
            {
                return selectPulseOnlyCommand ??= new DelegateCommand(() => { SelectPulseOnlyAction(); });
            }
        }
        private void SelectPulseOnlyAction()
        {
            foreach (var cropPlanting in CropPlantingViewModels)
            {
                cropPlanting.CropPlantingSelected = cropPlanting.IsPulse;
            }
        }
        #endregion

        #region Rx Generation
        ICommand generatePrescriptionsCommand = null;
        public ICommand GeneratePrescriptionsCommand
        {
            get
            {
                return generatePrescriptionsCommand ??= new DelegateCommand(() => { GeneratePrescriptionsAction(); });
            }
        }
        /// <summary>
        /// Builds a new generator on each run from the current settings and selections, validates
        /// it and hands it to the result tab. Nothing from an earlier run is reused.
        /// </summary>
        private void GeneratePrescriptionsAction()
        {
            VariableRatePrescriptionGenerator myPrescriptionGenerator = new VariableRatePrescriptionGenerator();
            myPrescriptionGenerator.Farm = this.farm;
            // FarmContact is resolved from the farm together with the app user's contact.
            myPrescriptionGenerator.FarmContact = Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact);
            myPrescriptionGenerator.CropYear = CropYear;
            myPrescriptionGenerator.FarmName = farmName;
            myPrescriptionGenerator.FertilizerRateType = this.fertilizerRateType;
            myPrescriptionGenerator.PopulateColumnFertilizer = PopulateColumnFertilizer;
            myPrescriptionGenerator.PopulateColumnSeed = PopulateColumnSeed;
            myPrescriptionGenerator.Season = this.season;
            myPrescriptionGenerator.SeedRateType = this.seedRateType;
            // UseModifiedSeedRates is true only when SeedRateModifier is exactly Modified. Any
            // other string, including one with different casing, turns it off.
            myPrescriptionGenerator.UseModifiedSeedRates = (seedRateModifier == "Modified") ? true : false;
            myPrescriptionGenerator.YieldGoalRateType = this.yieldGoalRateType;

            // Only rows whose EquipmentSelected is true are passed on. An empty selection passes
            // an empty list, not null.
            List<Equipment> SeedingEquipment = new List<Equipment>();
            foreach (VariableRatePrescriptionGenerationView_Equipment_ViewModel ae_vm in this.SeedingEquipmentViewModels)
            {
                if (ae_vm.EquipmentSelected)
                {
                    SeedingEquipment.Add(ae_vm.Equipment);
                }
            }
            myPrescriptionGenerator.SetSeedingEquipment(SeedingEquipment);

            List<Equipment> FertilizingEquipment = new List<Equipment>();
            foreach (VariableRatePrescriptionGenerationView_Equipment_ViewModel eq_vm in this.FertilizingEquipmentViewModels)
            {
                if (eq_vm.EquipmentSelected)
                {
                    FertilizingEquipment.Add(eq_vm.Equipment);
                }
            }
            myPrescriptionGenerator.SetFertilizingEquipment(FertilizingEquipment);

            // Only checked planting rows are sent, and these come from the year currently in
            // CropYear.
            List<CropPlanting> CropPlantings = new List<CropPlanting>();
            foreach (VariableRatePrescriptionGenerationView_CropPlanting_ViewModel cp_vm in this.CropPlantingViewModels)
            {
                if (cp_vm.CropPlantingSelected)
                {
                    CropPlantings.Add(cp_vm.CropPlanting);
                }
            }
            // The fertilizer limits and CompanyCropSettings come from the app user's company,
            // while GrowerCompanyCropSettings comes from the farm owner's company. When both are
            // the same company, both lists are loaded from it.
            var generatorCompany = App.NavigationState.ClientDeviceUser.Contact.Company;
            List<CompanyFertilizerLimit> companyFertLimits = Company_Manager.CompanyFertilizerLimits(generatorCompany);
            myPrescriptionGenerator.CompanyFertilizerLimits = companyFertLimits;
            List<CompanyCropSetting> companyCropTypes = this._companyCropSettingManager.CompanyCropSettings(generatorCompany);
            myPrescriptionGenerator.CompanyCropSettings = companyCropTypes;
            var growerCompany = farm.OwnedByCompany;
            List<CompanyCropSetting> growerCompanyCropTypes = this._companyCropSettingManager.CompanyCropSettings(growerCompany);
            myPrescriptionGenerator.GrowerCompanyCropSettings = growerCompanyCropTypes;
            // Plantings are passed in only after both crop-setting lists and the fertilizer limits
            // have been set.
            myPrescriptionGenerator.SetCropPlantings(CropPlantings, this.farm);
            // These options are assigned again through the public properties, after the plantings.
            // The properties read the same backing fields as the earlier assignments.
            myPrescriptionGenerator.PopulateColumnFertilizer = this.PopulateColumnFertilizer;
            myPrescriptionGenerator.PopulateColumnSeed = this.PopulateColumnSeed;
            myPrescriptionGenerator.CropYear = this.CropYear;
            myPrescriptionGenerator.FarmName = this.FarmName;
            myPrescriptionGenerator.FertilizerRateType = this.FertilizerRateType;
            myPrescriptionGenerator.Season = this.Season;
            myPrescriptionGenerator.SeedRateType = this.SeedRateType;
            myPrescriptionGenerator.YieldGoalRateType = this.YieldGoalRateType;
            // A null selection in either list gives the generator a null fertility plan or a null
            // land form.
            myPrescriptionGenerator.FertilityPlan = selectedFertilityPlan?.FertilityPlan;
            myPrescriptionGenerator.LandFormMod = selectedLandFormMod?.LandFormMod;
            // Validation runs before the result tab opens, so the result view receives a generator
            // that has already been validated.
            myPrescriptionGenerator.ValidatePrescriptions();

            // Without a TabbedView, the generator is built and validated but never shown.
            if (TabbedView != null)
            {
                _variableRatePrescriptionGenerationResultViewTabNavigator.DisplayVariableRatePrescriptionGenerationResultView(TabbedView, myPrescriptionGenerator);
            }
        }
        #endregion

        #region Populate Column
        /// <summary>
        /// Starts true, so fertilizer columns are populated by default.
        /// </summary>
        bool populateColumnFertilizer = true;
        public bool PopulateColumnFertilizer
        {
            get { return populateColumnFertilizer; }
            set
            {
                populateColumnFertilizer = value;
                OnPropertyChanged("PopulateColumnFertilizer");
                // Every assignment, even of the same value, re-runs PopulateColumnsChanged and
                // refreshes the blank label.
                PopulateColumnsChanged();
            }
        }

        bool populateColumnSeed = false;
        public bool PopulateColumnSeed
        {
            get { return populateColumnSeed; }
            set
            {
                populateColumnSeed = value;
                OnPropertyChanged("PopulateColumnSeed");
                PopulateColumnsChanged();
            }
        }

        /// <summary>
        /// Tracks whether any seeding equipment row is selected. PopulateColumnsChanged keeps it in
        /// step.
        /// </summary>
        bool populateColumnSeedEnabled = false;
        public bool PopulateColumnSeedEnabled
        {
            get { return populateColumnSeedEnabled; }
            set
            {
                populateColumnSeedEnabled = value;
                OnPropertyChanged("PopulateColumnSeedEnabled");
            }
        }
        /// <summary>
        /// Enables the seed column only when at least one seeding equipment row is selected, and
        /// makes PopulateColumnSeed follow whenever that enabled state flips. Trace: with no seeder
        /// selected and the flag false, selecting one makes psEnable true, so the flag becomes true
        /// and PopulateColumnSeed is set to true. Its setter calls back into this method, finds the
        /// flag already equal, skips the block and only refreshes the label, so the recursion stops
        /// after one level.
        /// </summary>
        public void PopulateColumnsChanged()
        {
            bool psEnable = false;
            foreach (VariableRatePrescriptionGenerationView_Equipment_ViewModel eq in this.SeedingEquipmentViewModels)
            {
                if (eq.EquipmentSelected)
                {
                    psEnable = true;
                    break;
                }
            }

            // The backing field is written directly and its change raised here, so the flag
            // already matches before the PopulateColumnSeed setter re-enters this method.
            if (populateColumnSeedEnabled != psEnable)
            {
                populateColumnSeedEnabled = psEnable;
                RaisePropertyChanged("PopulateColumnSeedEnabled");
                this.PopulateColumnSeed = psEnable; //Will only raise property change if the value has actually changed
            }

            // Runs on every call, including the nested one made by the PopulateColumnSeed setter.
            RefreshShowAllBlankLabel();
        }
        #endregion

        #region Edit Sub-Windows
        ICommand editLandFormsCommand = null;
        public ICommand EditLandFormsCommand
        {
            get
            {
                return editLandFormsCommand ??= new DelegateCommand(() => { EditLandFormsAction(); });
            }
        }
        /// <summary>
        /// Opens the land-form editor for the app user's company, passing the selected land form or
        /// null. Like every edit command here, it does nothing when TabbedView is null.
        /// </summary>
        private void EditLandFormsAction()
        {
            if (this.TabbedView != null)
            {
                LandFormMod selectedLF = null;
                if (selectedLandFormMod != null) selectedLF = selectedLandFormMod.LandFormMod;
                _companyLandFormsViewTabNavigator.DisplayCompanyLandForms(this.TabbedView, this.clientDeviceUser.Contact.Company, selectedLF);
            }
        }

        ICommand editFertilityPlanCommand = null;
        public ICommand EditFertilityPlanCommand
        {
            get
            {
                return editFertilityPlanCommand ??= new DelegateCommand(() => { EditFertilityPlanAction(); });
            }
        }
        /// <summary>
        /// Opens the fertility plan editor for this farm, passing the selected plan or null.
        /// </summary>
        private void EditFertilityPlanAction()
        {
            if (this.TabbedView != null)
            {
                FertilityPlan selectedFP = null;
                if (selectedFertilityPlan != null) selectedFP = selectedFertilityPlan.FertilityPlan;
                _fertilityPlanEditorTabNavigator.DisplayFertilityPlanEditor(this.TabbedView, this.farm, selectedFP);
            }
        }

        ICommand editSeedingEquipmentCommand = null;
        public ICommand EditSeedingEquipmentCommand
        {
            get
            {
                return editSeedingEquipmentCommand ??= new DelegateCommand(() => { EditSeedingEquipmentAction(); });
            }
        }
        /// <summary>
        /// Opens the farm's seeding equipment list in a new tab.
        /// </summary>
        private void EditSeedingEquipmentAction()
        {
            if (this.TabbedView != null)
            {
                _seedingEquipmentListViewTabNavigator.DisplayFarmSeedingEquipment(TabbedView, farm);
            }
        }

        ICommand editFertilizingEquipmentCommand = null;
        public ICommand EditFertilizingEquipmentCommand
        {
            get
            {
                return editFertilizingEquipmentCommand ??= new DelegateCommand(() => { EditFertilizingEquipmentAction(); });
            }
        }
        /// <summary>
        /// Opens the farm's fertilizing equipment in a new tab.
        /// </summary>
        private void EditFertilizingEquipmentAction()
        {
            if (this.TabbedView != null)
            {
                _fertilizingEquipmentViewTabNavigator.DisplayFarmFertilizingEquipment(TabbedView, farm);
            }
        }

        ICommand editFarmCropsCommand = null;
        public ICommand EditFarmCropsCommand
        {
            get
            {
                return editFarmCropsCommand ??= new DelegateCommand(() => { EditFarmCropsAction(); });
            }
        }
        /// <summary>
        /// Opens the crop planting editor for the farm at the selected crop year.
        /// </summary>
        private void EditFarmCropsAction()
        {
            if (this.TabbedView != null)
            {
                _farmCropPlantingsOverViewTabNavigator.DisplayEditFarmCropPlantings(TabbedView, farm, cropYear);
            }
        }

        ICommand configureSeedRatesCommand = null;
        public ICommand ConfigureSeedRatesCommand
        {
            get
            {
                return configureSeedRatesCommand ??= new DelegateCommand(() => { ConfigureSeedRatesAction(); });
            }
        }
        /// <summary>
        /// Branches on the SeedRateType value code. TKW opens the seed rate calculator for the farm
        /// and year, UserCompanyDefaults opens the app user's company crop types, GrowerDefaults
        /// opens the farm owner's company crop types, and GrowerSystem opens the farm's variable
        /// rate settings. Any other value opens nothing.
        /// </summary>
        private void ConfigureSeedRatesAction()
        {
            if (this.TabbedView != null)
            {
                if (SeedRateType == "TKW")
                {
                    _seedRateCalculatorTabNavigator.ShowSeedRateCalculatorDocument(TabbedView, farm, cropYear);
                }
                else if (SeedRateType == "UserCompanyDefaults")
                {
                    _companyVRCropTypeViewTabNavigator.DisplayCompanyCropTypesView(TabbedView, clientDeviceUser.Contact.Company);
                }
                else if (SeedRateType == "GrowerDefaults")
                {
                    _companyVRCropTypeViewTabNavigator.DisplayCompanyCropTypesView(TabbedView, farm.OwnedByCompany);
                }
                else if (SeedRateType == "GrowerSystem")
                {
                    _farmVariableRateSettingsViewTabNavigator.DisplayFarmVariableRateSettingsView(TabbedView, farm);
                }
            }
        }
        #endregion


        #region Dispose
        /// <summary>
        /// Empties every row list before calling the base Dispose. SeedRateTypes, CropYears and the
        /// fixed string lists are left as they are.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(CropPlantingViewModels);
            ViewModelBase_Manager.ClearBindingList(SeedingEquipmentViewModels);
            ViewModelBase_Manager.ClearBindingList(FertilizingEquipmentViewModels);
            ViewModelBase_Manager.ClearBindingList(LandFormModViewModels);
            ViewModelBase_Manager.ClearBindingList(FertilityPlanViewModels);
            base.Dispose();
        }
        #endregion
    }
}

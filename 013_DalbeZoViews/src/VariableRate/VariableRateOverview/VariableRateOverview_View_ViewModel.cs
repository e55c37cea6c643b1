/*
 * Backs the variable rate overview screen, a hub of buttons that each open another editor tab. The
 * constructor stores the signed-in user and one injected navigator per destination. SetApp must
 * then supply the app and farm; from these it fills the farm name, the header, the two section
 * headings and the two administrator visibility flags, and it resolves the user's company. Each
 * command is built lazily on first read and, when TabbedView is set, hands the farm, a company or
 * nothing to its navigator. SubscribeEvents and UnsubscribeEvents add and remove a weak handler
 * for farm events on the app's notification source, which needs App to be set first.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views.VariableRate.VariableRateOverview
{
    /// <summary>
    /// Provides view model for VariableRateOverview_View.
    /// </summary>
    [SRDITransient]
    public class VariableRateOverview_View_ViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Navigators are assigned once by the constructor and never reassigned. Every action
        /// except the delete one calls one of them, and the crop types and crop settings navigators
        /// each serve two commands.
        /// </summary>
        readonly AirCartTemplateList_TabNavigator _airCartTemplateListTabNavigator;
        readonly AirDrillFertPlacementEditor_View_TabNavigator _airDrillFertPlacementEditorViewTabNavigator;
        readonly AirDrillOpenerTypeEditorView_TabNavigator _airDrillOpenerTypeEditorViewTabNavigator;
        readonly AirDrillOpenerWidths_TabNavigator _airDrillOpenerWidthsTabNavigator;
        readonly AirDrillPackerType_TabNavigator _airDrillPackerTypeTabNavigator;
        readonly AirDrillTemplatesEditor_TabNavigator _airDrillTemplatesEditorTabNavigator;
        readonly AirDrillTypeEditor_TabNavigator _airDrillTypeEditorTabNavigator;
        readonly CompanyCropSettingsView_TabNavigator _companyCropSettingsViewTabNavigator;
        readonly CompanyFertilizerLimitView_TabNavigator _companyFertilizerLimitViewTabNavigator;
        readonly CompanyLandFormsView_TabNavigator _companyLandFormsViewTabNavigator;
        readonly CompanyVRCropTypeView_TabNavigator _companyVRCropTypeViewTabNavigator;
        readonly FarmBlends_TabNavigator _farmBlendsTabNavigator;
        readonly FarmFieldVRDefaultsView_TabNavigator _farmFieldVRDefaultsViewTabNavigator;
        readonly FarmVariableRateSettingsView_TabNavigator _farmVariableRateSettingsViewTabNavigator;
        readonly FertilityPlanList_TabNavigator _fertilityPlanListTabNavigator;
        readonly FertilizerApplicatorTypesView_TabNavigator _fertilizerApplicatorTypesViewTabNavigator;
        readonly FertilizerMeterTypesView_TabNavigator _fertilizerMeterTypesViewTabNavigator;
        readonly FertilizerMetersView_TabNavigator _fertilizerMetersViewTabNavigator;
        readonly Fertilizers_Editor_TabNavigator _fertilizersEditorTabNavigator;
        readonly FertilizingEquipment_View_TabNavigator _fertilizingEquipmentViewTabNavigator;
        readonly InoculantsView_TabNavigator _inoculantsViewTabNavigator;
        readonly MachineControllerTypeEditor_TabNavigator _machineControllerTypeEditorTabNavigator;
        readonly SeedRateCalculator_TabNavigator _seedRateCalculatorTabNavigator;
        readonly SeedingEquipmentListView_TabNavigator _seedingEquipmentListViewTabNavigator;
        readonly VariableRatePrescriptionGenerationView_TabNavigator _variableRatePrescriptionGenerationViewTabNavigator;
        readonly VariableRatePrescriptionGeneration_Batches_View_TabNavigator _variableRatePrescriptionGenerationBatchesViewTabNavigator;
        /// <summary>
        /// Stays null until SetApp runs. Every farm-scoped action passes this field straight to its
        /// navigator, so an action fired before SetApp hands over null.
        /// </summary>
        Farm_Desktop farm = null;
        /// <summary>
        /// Set by the constructor. SetApp reads its IsAdministrator flag and its contact's company,
        /// and the delete action passes it on.
        /// </summary>
        ClientDeviceUser clientDeviceUser;
        /// <summary>
        /// The user's company, taken from the user's contact in SetApp rather than from the farm.
        /// The default seed rates and farm crop settings actions use the farm's owning company
        /// instead of this field.
        /// </summary>
        Company company;

        #endregion


        #region Constructors

        /// <summary>
        /// Names VariableRateOverview_View as the view type paired with this view model.
        /// </summary>
        public override System.Type WPFViewType()
        {
            return typeof(VariableRateOverview_View);
        }
        /// <summary>
        /// Starts empty and is filled from the farm in SetApp. The setter raises PropertyChanged
        /// under the exact property name so that bindings refresh; a mismatched string would leave
        /// the screen stale.
        /// </summary>
        private string farmName = "";
        public string FarmName
        {
            get
            {
                return farmName;
            }
            set
            {
                farmName = value;
                OnPropertyChanged("FarmName");
            }
        }
        /// <summary>
        /// Holds this plain default until SetApp rewrites it with the company name in parentheses.
        /// </summary>
        private string companyConfigurationScreensSectionHeading = "Company Configuration Screens";
        public string CompanyConfigurationScreensSectionHeading
        {
            get
            {
                return companyConfigurationScreensSectionHeading;
            }
            set
            {
                companyConfigurationScreensSectionHeading = value;
                OnPropertyChanged("CompanyConfigurationScreensSectionHeading");
            }
        }

        /// <summary>
        /// Takes only dependencies and the user. No farm, company or App exists yet, so SetApp has
        /// to follow before the headings, flags or scoped commands carry real values.
        /// </summary>
        public VariableRateOverview_View_ViewModel(ClientDeviceUser clientDeviceUser
            , AirCartTemplateList_TabNavigator airCartTemplateListTabNavigator
            , AirDrillFertPlacementEditor_View_TabNavigator airDrillFertPlacementEditorViewTabNavigator
            , AirDrillOpenerTypeEditorView_TabNavigator airDrillOpenerTypeEditorViewTabNavigator
            , AirDrillOpenerWidths_TabNavigator airDrillOpenerWidthsTabNavigator
            , AirDrillPackerType_TabNavigator airDrillPackerTypeTabNavigator
            , AirDrillTemplatesEditor_TabNavigator airDrillTemplatesEditorTabNavigator
            , AirDrillTypeEditor_TabNavigator airDrillTypeEditorTabNavigator
            , CompanyCropSettingsView_TabNavigator companyCropSettingsViewTabNavigator
            , CompanyFertilizerLimitView_TabNavigator companyFertilizerLimitViewTabNavigator
            , CompanyLandFormsView_TabNavigator companyLandFormsViewTabNavigator
            , CompanyVRCropTypeView_TabNavigator companyVRCropTypeViewTabNavigator
            , FarmBlends_TabNavigator farmBlendsTabNavigator
            , FarmFieldVRDefaultsView_TabNavigator farmFieldVRDefaultsViewTabNavigator
            , FarmVariableRateSettingsView_TabNavigator farmVariableRateSettingsViewTabNavigator
            , FertilityPlanList_TabNavigator fertilityPlanListTabNavigator
            , FertilizerApplicatorTypesView_TabNavigator fertilizerApplicatorTypesViewTabNavigator
            , FertilizerMeterTypesView_TabNavigator fertilizerMeterTypesViewTabNavigator
            , FertilizerMetersView_TabNavigator fertilizerMetersViewTabNavigator
            , Fertilizers_Editor_TabNavigator fertilizersEditorTabNavigator
            , FertilizingEquipment_View_TabNavigator fertilizingEquipmentViewTabNavigator
            , InoculantsView_TabNavigator inoculantsViewTabNavigator
            , MachineControllerTypeEditor_TabNavigator machineControllerTypeEditorTabNavigator
            , SeedRateCalculator_TabNavigator seedRateCalculatorTabNavigator
            , SeedingEquipmentListView_TabNavigator seedingEquipmentListViewTabNavigator
            , VariableRatePrescriptionGenerationView_TabNavigator variableRatePrescriptionGenerationViewTabNavigator
            , VariableRatePrescriptionGeneration_Batches_View_TabNavigator variableRatePrescriptionGenerationBatchesViewTabNavigator
            )
        {
            // Kept for SetApp and the delete action. Nothing is read from it here, so both
            // administrator flags keep their false default until SetApp runs.
            this.clientDeviceUser = clientDeviceUser;
            _airCartTemplateListTabNavigator = airCartTemplateListTabNavigator;
            _airDrillFertPlacementEditorViewTabNavigator = airDrillFertPlacementEditorViewTabNavigator;
            _airDrillOpenerTypeEditorViewTabNavigator = airDrillOpenerTypeEditorViewTabNavigator;
            _airDrillOpenerWidthsTabNavigator = airDrillOpenerWidthsTabNavigator;
            _airDrillPackerTypeTabNavigator = airDrillPackerTypeTabNavigator;
            _airDrillTemplatesEditorTabNavigator = airDrillTemplatesEditorTabNavigator;
            _airDrillTypeEditorTabNavigator = airDrillTypeEditorTabNavigator;
            _companyCropSettingsViewTabNavigator = companyCropSettingsViewTabNavigator;
            _companyFertilizerLimitViewTabNavigator = companyFertilizerLimitViewTabNavigator;
            _companyLandFormsViewTabNavigator = companyLandFormsViewTabNavigator;
            _companyVRCropTypeViewTabNavigator = companyVRCropTypeViewTabNavigator;
            _farmBlendsTabNavigator = farmBlendsTabNavigator;
            _farmFieldVRDefaultsViewTabNavigator = farmFieldVRDefaultsViewTabNavigator;
            _farmVariableRateSettingsViewTabNavigator = farmVariableRateSettingsViewTabNavigator;
            _fertilityPlanListTabNavigator = fertilityPlanListTabNavigator;
            _fertilizerApplicatorTypesViewTabNavigator = fertilizerApplicatorTypesViewTabNavigator;
            _fertilizerMeterTypesViewTabNavigator = fertilizerMeterTypesViewTabNavigator;
            _fertilizerMetersViewTabNavigator = fertilizerMetersViewTabNavigator;
            _fertilizersEditorTabNavigator = fertilizersEditorTabNavigator;
            _fertilizingEquipmentViewTabNavigator = fertilizingEquipmentViewTabNavigator;
            _inoculantsViewTabNavigator = inoculantsViewTabNavigator;
            _machineControllerTypeEditorTabNavigator = machineControllerTypeEditorTabNavigator;
            _seedRateCalculatorTabNavigator = seedRateCalculatorTabNavigator;
            _seedingEquipmentListViewTabNavigator = seedingEquipmentListViewTabNavigator;
            _variableRatePrescriptionGenerationViewTabNavigator = variableRatePrescriptionGenerationViewTabNavigator;
            _variableRatePrescriptionGenerationBatchesViewTabNavigator = variableRatePrescriptionGenerationBatchesViewTabNavigator;

        }

        /// <summary>
        /// Must run before the view is used: it stores the app and farm, then derives every display
        /// value from them. A null farm throws at the first farm.FarmName read, after App and the
        /// farm field are already assigned. A user without a contact throws at contact.Company,
        /// after the farm values and both flags are already set.
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm)
        {
            this.App = app;
            this.farm = farm;

            // FarmName is assigned before the farm heading below because that heading reads this
            // property, not the farm.
            FarmName = farm.FarmName;
            // HeaderText belongs to the base view model. It reads farm.FarmName directly, so for a
            // farm named North it becomes "VR Overview - North".
            HeaderText = $"VR Overview - {farm.FarmName}";

            // Both visibility flags follow the same administrator check, so a non-administrator
            // sees neither section.
            ShowFertilizingEquipmentButton = clientDeviceUser.IsAdministrator;
            ShowAdministratorSettings = clientDeviceUser.IsAdministrator;

            Contact contact = clientDeviceUser.Contact;
            // This is the only place the company field is set, so company-scoped actions run
            // before SetApp pass null.
            company = contact.Company;
            // For a company named X this yields "Company Configuration Screens - (X)".
            CompanyConfigurationScreensSectionHeading = $"Company Configuration Screens - ({company.CompanyName})";
            // Reads the FarmName property set above. Moved above that assignment, it would show
            // the previous name, which is empty on the first call. For a farm named North it gives
            // "Farm Configuration Screens - (North)".
            FarmConfigurationScreensSectionHeading = $"Farm Configuration Screens - ({FarmName})";
        }
        /// <summary>
        /// Like the company heading, this default only shows until SetApp rewrites it.
        /// </summary>
        private string farmConfigurationScreensSectionHeading = "Farm Configuration Screens";
        public string FarmConfigurationScreensSectionHeading
        {
            get
            {
                return farmConfigurationScreensSectionHeading;
            }
            set
            {
                farmConfigurationScreensSectionHeading = value;
                OnPropertyChanged("FarmConfigurationScreensSectionHeading");
            }
        }
        #endregion

        #region Events, Event Handling

        #region SubscribeEvents, UnsubscribeEvents

        /// <summary>
        /// Subscribes all events for this view model.
        /// </summary>
        public override void SubscribeEvents()
        {

            // The SubscribedToEvents check keeps repeated calls from registering the handler
            // twice. It is read before base.SubscribeEvents runs.
            if (SubscribedToEvents == false)
            {
                // App must already be set by SetApp, or reading crNotificationSource throws.
                // WeakEventManager holds the handler weakly, so the notification source does not
                // keep this view model alive. The event name string has to match an event declared
                // on CREventSource, or AddHandler throws.
                System.Windows.WeakEventManager<CREventSource, Farm_EventArgs>.AddHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            }
            base.SubscribeEvents();
        }
        /// <summary>
        /// Removes all events for this view model.
        /// </summary>
        public override void UnsubscribeEvents()
        {

            // Removes the handler only when a subscription is recorded, mirroring the guard in
            // SubscribeEvents.
            if (SubscribedToEvents == true)
            {
                // Must pass the same source, event name and method as AddHandler, or the handler
                // is not found and stays registered.
                System.Windows.WeakEventManager<CREventSource, Farm_EventArgs>.RemoveHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            }
            base.UnsubscribeEvents();
        }

        #endregion

        #region Event Listeners
        /// <summary>
        /// Target of the weak subscription made in SubscribeEvents. Its body takes no action, so a
        /// farm event leaves the farm name, headings and flags of this view model unchanged.
        /// </summary>
        public void On_Farm_Event(object Source, Farm_EventArgs args)
        {
        }
        #endregion

        #endregion

        #region Commands

        #region CreatePrescriptionsCommand
        /// <summary>
        /// Backing field for the lazily built command; it is null until CreatePrescriptionsCommand
        /// is first read.
        /// </summary>
        private System.Windows.Input.ICommand createPrescriptionsCommand;
        public System.Windows.Input.ICommand CreatePrescriptionsCommand
        {
            get
            {
                // The ?? assignment builds the DelegateCommand on first read and returns that same
                // instance afterwards, so every binding shares one command object. Every command
                // below uses the same pattern.
                return createPrescriptionsCommand ??
                    (createPrescriptionsCommand = new DelegateCommand(CreatePrescriptionsAction));
            }
        }
        /// <summary>
        /// Command handler; it takes no parameter, so the button's CommandParameter is not used.
        /// </summary>
        void CreatePrescriptionsAction()
        {
            // When TabbedView is null the click does nothing and shows no message. Every action
            // below uses the same guard.
            if (TabbedView != null)
            {
                // Farm-scoped: opens prescription generation for the farm field set by SetApp.
                _variableRatePrescriptionGenerationViewTabNavigator.DisplayVariableRatePrescriptionGenerationView(TabbedView, farm);
            }
        }
        #endregion

        #region ViewLandformsCommand
        private System.Windows.Input.ICommand viewLandformsCommand;
        public System.Windows.Input.ICommand ViewLandformsCommand
        {
            get
            {
                return viewLandformsCommand ??
                    (viewLandformsCommand = new DelegateCommand(ViewLandformsAction));
            }
        }
        /// <summary>
        /// Company-scoped action; it relies on the company resolved in SetApp.
        /// </summary>
        void ViewLandformsAction()
        {
            if (TabbedView != null)
            {
                // Passes the user's company, not a farm, so land forms are opened at company
                // level.
                _companyLandFormsViewTabNavigator.DisplayCompanyLandForms(TabbedView, company);
            }
        }
        #endregion

        #region SeedingEquipmentCommand
        private System.Windows.Input.ICommand seedingEquipmentCommand;
        public System.Windows.Input.ICommand SeedingEquipmentCommand
        {
            get
            {
                return seedingEquipmentCommand ??
                    (seedingEquipmentCommand = new DelegateCommand(SeedingEquipmentAction));
            }
        }
        void SeedingEquipmentAction()
        {
            if (TabbedView != null)
            {
                // Farm-scoped: opens seeding equipment for the farm given to SetApp.
                _seedingEquipmentListViewTabNavigator.DisplayFarmSeedingEquipment(TabbedView, farm);
            }
        }
        #endregion

        #region FertilizingEquipmentCommand
        /// <summary>
        /// Bound visibility for the fertilizing equipment button. SetApp sets it from
        /// IsAdministrator, and it is false before that. FertilizingEquipmentAction does not read
        /// this flag itself.
        /// </summary>
        private bool showFertilizingEquipmentButton;
        public bool ShowFertilizingEquipmentButton
        {
            get
            {
                return showFertilizingEquipmentButton;
            }
            set
            {
                showFertilizingEquipmentButton = value;
                OnPropertyChanged("ShowFertilizingEquipmentButton");
            }
        }
        private System.Windows.Input.ICommand fertilizingEquipmentCommand;
        public System.Windows.Input.ICommand FertilizingEquipmentCommand
        {
            get
            {
                return fertilizingEquipmentCommand ??
                    (fertilizingEquipmentCommand = new DelegateCommand(FertilizingEquipmentAction));
            }
        }
        void FertilizingEquipmentAction()
        {
            if (TabbedView != null)
            {
                // Farm-scoped, like seeding equipment.
                _fertilizingEquipmentViewTabNavigator.DisplayFarmFertilizingEquipment(TabbedView, farm);
            }
        }
        #endregion

        #region FarmVariableRateSettings
        private System.Windows.Input.ICommand farmVariableRateSettingsCommand;
        public System.Windows.Input.ICommand FarmVariableRateSettingsCommand
        {
            get
            {
                return farmVariableRateSettingsCommand ??
                    (farmVariableRateSettingsCommand = new DelegateCommand(FarmVariableRateSettingsAction));
            }
        }
        void FarmVariableRateSettingsAction()
        {
            if (TabbedView != null)
            {
                // Opens the farm-level variable rate settings for the SetApp farm.
                _farmVariableRateSettingsViewTabNavigator.DisplayFarmVariableRateSettingsView(TabbedView, farm);
            }
        }
        #endregion

        #region CompanyCropTypesCommand
        private System.Windows.Input.ICommand companyCropTypesCommand;
        public System.Windows.Input.ICommand CompanyCropTypesCommand
        {
            get
            {
                return companyCropTypesCommand ??
                    (companyCropTypesCommand = new DelegateCommand(CompanyCropTypesAction));
            }
        }
        void CompanyCropTypesAction()
        {
            if (TabbedView != null)
            {
                // Uses the same navigator as FarmDefaultSeedRatesAction, but passes the user's
                // company instead of the farm's owning company.
                _companyVRCropTypeViewTabNavigator.DisplayCompanyCropTypesView(TabbedView, company);
            }
        }
        #endregion

        #region CompanyFertilizerLimitsCommand
        private System.Windows.Input.ICommand companyFertilizerLimitsCommand;
        public System.Windows.Input.ICommand CompanyFertilizerLimitsCommand
        {
            get
            {
                return companyFertilizerLimitsCommand ??
                    (companyFertilizerLimitsCommand = new DelegateCommand(CompanyFertilizerLimitsAction));
            }
        }
        void CompanyFertilizerLimitsAction()
        {
            if (TabbedView != null)
            {
                // Company-scoped fertilizer limits, using the company resolved in SetApp.
                _companyFertilizerLimitViewTabNavigator.DisplayCompanyFertilizerLimitsView(TabbedView, company);
            }
        }
        #endregion

        #region AutoVRHistoryCommand
        private System.Windows.Input.ICommand autoVRHistoryCommand;
        public System.Windows.Input.ICommand AutoVRHistoryCommand
        {
            get
            {
                return autoVRHistoryCommand ??
                    (autoVRHistoryCommand = new DelegateCommand(AutoVRHistoryAction));
            }
        }
        void AutoVRHistoryAction()
        {
            if (TabbedView != null)
            {
                // Opens the prescription generation batches view for the current farm.
                _variableRatePrescriptionGenerationBatchesViewTabNavigator.DisplayVariableRatePrescriptionGenerationBatchesView(TabbedView, farm);
            }
        }
        #endregion

        #region ShowAdministratorSettings
        /// <summary>
        /// Bound visibility for the administrator section, driven by the same IsAdministrator value
        /// as ShowFertilizingEquipmentButton.
        /// </summary>
        private bool showAdministratorSettings;
        public bool ShowAdministratorSettings
        {
            get
            {
                return showAdministratorSettings;
            }
            set
            {
                showAdministratorSettings = value;
                OnPropertyChanged("ShowAdministratorSettings");
            }
        }
        #endregion

        #region AirDrillPackerTypesCommand
        private System.Windows.Input.ICommand airDrillPackerTypesCommand;
        public System.Windows.Input.ICommand AirDrillPackerTypesCommand
        {
            get
            {
                return airDrillPackerTypesCommand ??
                    (airDrillPackerTypesCommand = new DelegateCommand(AirDrillPackerTypesAction));
            }
        }
        void AirDrillPackerTypesAction()
        {
            if (TabbedView != null)
            {
                // Takes only TabbedView, so this editor gets no farm or company from this view
                // model. The other air drill, machine controller, fertilizer, inoculant, air cart,
                // applicator, meter type and meter commands have the same shape.
                _airDrillPackerTypeTabNavigator.DisplayAirDrillPackerTypesView(TabbedView);
            }
        }
        #endregion

        #region AirDrillFertPlacementsCommand
        private System.Windows.Input.ICommand airDrillFertPlacementsCommand;
        public System.Windows.Input.ICommand AirDrillFertPlacementsCommand
        {
            get
            {
                return airDrillFertPlacementsCommand ??
                    (airDrillFertPlacementsCommand = new DelegateCommand(AirDrillFertPlacementsAction));
            }
        }
        void AirDrillFertPlacementsAction()
        {
            if (TabbedView != null)
            {
                // Unscoped, like the packer types editor.
                _airDrillFertPlacementEditorViewTabNavigator.DisplayAirDrillFertPlacementsView(TabbedView);
            }
        }
        #endregion

        #region AirDrillTypesCommand
        private System.Windows.Input.ICommand airDrillTypesCommand;
        public System.Windows.Input.ICommand AirDrillTypesCommand
        {
            get
            {
                return airDrillTypesCommand ??
                    (airDrillTypesCommand = new DelegateCommand(AirDrillTypesAction));
            }
        }
        void AirDrillTypesAction()
        {
            if (TabbedView != null)
            {
                // Unscoped; the same view opens whichever farm is loaded.
                _airDrillTypeEditorTabNavigator.DisplayAirDrillTypesView(TabbedView);
            }
        }
        #endregion

        #region AirDrillOpenerTypesCommand
        private System.Windows.Input.ICommand airDrillOpenerTypesCommand;
        public System.Windows.Input.ICommand AirDrillOpenerTypesCommand
        {
            get
            {
                return airDrillOpenerTypesCommand ??
                    (airDrillOpenerTypesCommand = new DelegateCommand(AirDrillOpenerTypesAction));
            }
        }
        void AirDrillOpenerTypesAction()
        {
            if (TabbedView != null)
            {
                _airDrillOpenerTypeEditorViewTabNavigator.DisplayAirDrillOpenerTypesView(TabbedView);
            }
        }
        #endregion

        #region AirDrillOpenerWidthsCommand
        private System.Windows.Input.ICommand airDrillOpenerWidthsCommand;
        public System.Windows.Input.ICommand AirDrillOpenerWidthsCommand
        {
            get
            {
                return airDrillOpenerWidthsCommand ??
                    (airDrillOpenerWidthsCommand = new DelegateCommand(AirDrillOpenerWidthsAction));
            }
        }
        void AirDrillOpenerWidthsAction()
        {
            if (TabbedView != null)
            {
                // Unscoped opener widths editor.
                _airDrillOpenerWidthsTabNavigator.DisplayAirDrillOpenerWidthsView(TabbedView);
            }
        }
        #endregion

        #region AirDrillTemplatesCommand
        private System.Windows.Input.ICommand airDrillTemplatesCommand;
        public System.Windows.Input.ICommand AirDrillTemplatesCommand
        {
            get
            {
                return airDrillTemplatesCommand ??
                    (airDrillTemplatesCommand = new DelegateCommand(AirDrillTemplatesAction));
            }
        }
        void AirDrillTemplatesAction()
        {
            if (TabbedView != null)
            {
                _airDrillTemplatesEditorTabNavigator.DisplayAirDrillTemplatesView(TabbedView);
            }
        }
        #endregion

        #region MachineControllerTypesCommand
        private System.Windows.Input.ICommand machineControllerTypesCommand;
        public System.Windows.Input.ICommand MachineControllerTypesCommand
        {
            get
            {
                return machineControllerTypesCommand ??
                    (machineControllerTypesCommand = new DelegateCommand(MachineControllerTypesAction));
            }
        }
        void MachineControllerTypesAction()
        {
            if (TabbedView != null)
            {
                // Unscoped machine controller types editor.
                _machineControllerTypeEditorTabNavigator.DisplayMachineControllerTypesView(TabbedView);
            }
        }
        #endregion

        #region FertilizersCommand
        private System.Windows.Input.ICommand fertilizersCommand;
        public System.Windows.Input.ICommand FertilizersCommand
        {
            get
            {
                return fertilizersCommand ??
                    (fertilizersCommand = new DelegateCommand(FertilizersAction));
            }
        }
        void FertilizersAction()
        {
            if (TabbedView != null)
            {
                // Unscoped fertilizer list, independent of farm and company.
                _fertilizersEditorTabNavigator.DisplayFertilizersView(TabbedView);
            }
        }
        #endregion

        #region InoculantsCommand
        private System.Windows.Input.ICommand inoculantsCommand;
        public System.Windows.Input.ICommand InoculantsCommand
        {
            get
            {
                return inoculantsCommand ??
                    (inoculantsCommand = new DelegateCommand(InoculantsAction));
            }
        }
        void InoculantsAction()
        {
            if (TabbedView != null)
            {
                // Unscoped inoculant list, independent of farm and company.
                _inoculantsViewTabNavigator.DisplayInoculantsView(TabbedView);
            }
        }
        #endregion

        #region AirCartTemplatesCommand
        private System.Windows.Input.ICommand airCartTemplatesCommand;
        public System.Windows.Input.ICommand AirCartTemplatesCommand
        {
            get
            {
                return airCartTemplatesCommand ??
                    (airCartTemplatesCommand = new DelegateCommand(AirCartTemplatesAction));
            }
        }
        void AirCartTemplatesAction()
        {
            if (TabbedView != null)
            {
                // Unscoped air cart template list.
                _airCartTemplateListTabNavigator.DisplayAirCartTemplateListView(TabbedView);
            }
        }
        #endregion

        #region BlendsCommand
        private System.Windows.Input.ICommand blendsCommand;
        public System.Windows.Input.ICommand BlendsCommand
        {
            get
            {
                return blendsCommand ??
                    (blendsCommand = new DelegateCommand(BlendsAction));
            }
        }
        void BlendsAction()
        {
            if (TabbedView != null)
            {
                // Blends are opened per farm, using the SetApp farm.
                _farmBlendsTabNavigator.DisplayBlends(TabbedView, farm);
            }
        }
        #endregion

        #region FertilityPlansCommand
        private System.Windows.Input.ICommand fertilityPlansCommand;
        public System.Windows.Input.ICommand FertilityPlansCommand
        {
            get
            {
                return fertilityPlansCommand ??
                    (fertilityPlansCommand = new DelegateCommand(FertilityPlansAction));
            }
        }
        void FertilityPlansAction()
        {
            if (TabbedView != null)
            {
                // Fertility plans for the current farm.
                _fertilityPlanListTabNavigator.DisplayFertilityPlanListView(TabbedView, farm);
            }
        }
        #endregion

        #region FieldVRDefaultsCommand
        private System.Windows.Input.ICommand fieldVRDefaultsCommand;
        public System.Windows.Input.ICommand FieldVRDefaultsCommand
        {
            get
            {
                return fieldVRDefaultsCommand ??
                    (fieldVRDefaultsCommand = new DelegateCommand(FieldVRDefaultsAction));
            }
        }
        void FieldVRDefaultsAction()
        {
            if (TabbedView != null)
            {
                // Field VR defaults for the current farm.
                _farmFieldVRDefaultsViewTabNavigator.DisplayFarmFieldVRDefaults(TabbedView, farm);
            }
        }
        #endregion

        #region SeedRateCalculatorCommand
        private System.Windows.Input.ICommand seedRateCalculatorCommand;
        public System.Windows.Input.ICommand SeedRateCalculatorCommand
        {
            get
            {
                return seedRateCalculatorCommand ??
                    (seedRateCalculatorCommand = new DelegateCommand(SeedRateCalculatorAction));
            }
        }
        void SeedRateCalculatorAction()
        {
            if (TabbedView != null)
            {
                // Passes the farm and the literal 0 as the third argument, the same on every
                // click.
                _seedRateCalculatorTabNavigator.ShowSeedRateCalculatorDocument(TabbedView, farm, 0);
            }
        }
        #endregion

        #region FarmDefaultSeedRatesCommand
        private System.Windows.Input.ICommand farmDefaultSeedRatesCommand;
        public System.Windows.Input.ICommand FarmDefaultSeedRatesCommand
        {
            get
            {
                return farmDefaultSeedRatesCommand ??
                    (farmDefaultSeedRatesCommand = new DelegateCommand(FarmDefaultSeedRatesAction));
            }
        }
        /// <summary>
        /// Builds a fresh Company on each click from the farm's DBInfo and OwnedByCompanyID. This
        /// opens the crop types view for the farm's owning company, while CompanyCropTypesAction
        /// uses the user's company.
        /// </summary>
        void FarmDefaultSeedRatesAction()
        {
            if (TabbedView != null)
            {
                // Needs the farm to be set. Before SetApp the farm is null, and reading DBInfo
                // throws inside this guarded block.
                Company farmDefaultCompany = new Company(farm.DBInfo, farm.OwnedByCompanyID);
                _companyVRCropTypeViewTabNavigator.DisplayCompanyCropTypesView(TabbedView, farmDefaultCompany);
            }
        }
        #endregion

        #region FertilizerApplicatorTypesCommand
        private System.Windows.Input.ICommand fertilizerApplicatorTypesCommand;
        public System.Windows.Input.ICommand FertilizerApplicatorTypesCommand
        {
            get
            {
                return fertilizerApplicatorTypesCommand ??
                    (fertilizerApplicatorTypesCommand = new DelegateCommand(FertilizerApplicatorTypesAction));
            }
        }
        void FertilizerApplicatorTypesAction()
        {
            if (TabbedView != null)
            {
                // Unscoped, like the air drill editors.
                _fertilizerApplicatorTypesViewTabNavigator.DisplayFertilizerApplicatorTypesView(TabbedView);
            }
        }
        #endregion

        #region FertilizerMeterTypesCommand
        private System.Windows.Input.ICommand fertilizerMeterTypesCommand;
        public System.Windows.Input.ICommand FertilizerMeterTypesCommand
        {
            get
            {
                return fertilizerMeterTypesCommand ??
                    (fertilizerMeterTypesCommand = new DelegateCommand(FertilizerMeterTypesAction));
            }
        }
        void FertilizerMeterTypesAction()
        {
            if (TabbedView != null)
            {
                // Unscoped meter types editor.
                _fertilizerMeterTypesViewTabNavigator.DisplayFertilizerMeterTypesView(TabbedView);
            }
        }
        #endregion

        #region FertilizerMetersCommand
        private System.Windows.Input.ICommand fertilizerMetersCommand;
        public System.Windows.Input.ICommand FertilizerMetersCommand
        {
            get
            {
                return fertilizerMetersCommand ??
                    (fertilizerMetersCommand = new DelegateCommand(FertilizerMetersAction));
            }
        }
        void FertilizerMetersAction()
        {
            if (TabbedView != null)
            {
                // Unscoped meters editor.
                _fertilizerMetersViewTabNavigator.DisplayFertilizerMetersView(TabbedView);
            }
        }
        #endregion

        #region DeletePrescriptionsCommand
        private System.Windows.Input.ICommand deletePrescriptionsCommand;
        public System.Windows.Input.ICommand DeletePrescriptionsCommand
        {
            get
            {
                return deletePrescriptionsCommand ??
                    (deletePrescriptionsCommand = new DelegateCommand(DeletePrescriptionsAction));
            }
        }
        void DeletePrescriptionsAction()
        {
            if (TabbedView != null)
            {
                // Called through the class name rather than through an injected navigator. It is
                // the only action that passes clientDeviceUser as well as the farm.
                DalbeZo.Views.MainWPF.TabbedView.VariableRatePrescriptionsBatchDeleteView_TabTavigator.DisplayVariableRatePrescriptionsBatchDeleteView(TabbedView, clientDeviceUser, farm);
            }
        }
        #endregion

        #region CompanyCropSettingsCommand
        private System.Windows.Input.ICommand companyCropSettingsCommand;
        public System.Windows.Input.ICommand CompanyCropSettingsCommand
        {
            get
            {
                return companyCropSettingsCommand ??
                    (companyCropSettingsCommand = new DelegateCommand(CompanyCropSettingsAction));
            }
        }
        void CompanyCropSettingsAction()
        {
            if (TabbedView != null)
            {
                // Passes null as the third argument. FarmCropSettingsAction calls the same
                // navigator with farm.OwnedByCompany there, so the two commands differ only in
                // that argument.
                _companyCropSettingsViewTabNavigator.DisplayCompanyCropSettingsView(TabbedView, company, null);
            }
        }
        #endregion

        #region FarmCropSettingsCommand
        private System.Windows.Input.ICommand farmCropSettingsCommand;
        public System.Windows.Input.ICommand FarmCropSettingsCommand
        {
            get
            {
                return farmCropSettingsCommand ??
                    (farmCropSettingsCommand = new DelegateCommand(FarmCropSettingsAction));
            }
        }
        void FarmCropSettingsAction()
        {
            if (TabbedView != null)
            {
                // Same call as CompanyCropSettingsAction, except that the third argument is
                // farm.OwnedByCompany. With the farm still null before SetApp, this line throws.
                _companyCropSettingsViewTabNavigator.DisplayCompanyCropSettingsView(TabbedView, company, farm.OwnedByCompany);
            }
        }
        #endregion

        #endregion


        #region Dispose
        /// <summary>
        /// Disposes managed and unmanaged resources for View model.
        /// </summary>
        public override void Dispose()
        {
            // Only calls the base Dispose; this class adds no cleanup of its own.
            base.Dispose();
        }
        #endregion
    }
}

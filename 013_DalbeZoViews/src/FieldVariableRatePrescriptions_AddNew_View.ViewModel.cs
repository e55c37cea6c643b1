/*
 * Drives the screen that starts a new variable-rate prescription for one field. The user can pick
 * a crop planting, optionally an open job to attach it to, and optionally an existing prescription
 * to copy. SetField must run first: it loads the field, its defaults and the share topic, checks
 * the defaults, and fills the three pick lists. The Choose commands change the selection fields,
 * and those fields decide what CreateCommand builds. The defaults check runs again whenever
 * UseDefaultAcresAndMap is set or the defaults are reloaded, and its result is shown through
 * DefaultAcresAndMapError.
 */
using DalbeZo.Helper.VariableRate;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views
{
    [SRDITransient]
    public class FieldVariableRatePrescriptions_AddNew_View_ViewModel : ViewModelBase
    {
        private readonly FieldVRDefaultsView_TabNavigator fieldVRDefaultsViewTabNavigator;
        private readonly VariableRatePrescriptionWPFView_TabNavigator variableRatePrescriptionWPFViewTabNavigator;
        private readonly IServiceProvider serviceProvider;
        private readonly PrescriptionValidatorService_Desktop prescriptionValidator;

        /// <summary>
        /// Set in SetField and used when a prescription is created from nothing.
        /// </summary>
        DBInfo? dbinfo;
        Farm_Desktop farm;
        Field _field;
        ClientDeviceUser? clientDeviceUser;
        FieldVRDefault fieldVRDefault;
        /// <summary>
        /// Stays null until SetField loads it. While it is null, or when the user does not own the
        /// folder path, CheckIfSourceMapValid skips validation.
        /// </summary>
        FileSyncTopicDesktop? gkFieldTopic;
        /// <summary>
        /// Holds the current user's provider. This is separate from the injected serviceProvider,
        /// which is the one used to resolve the prescription row view models.
        /// </summary>
        IServiceProvider? _serviceProvider;

        public FieldVariableRatePrescriptions_AddNew_View_ViewModel(FieldVRDefaultsView_TabNavigator fieldVRDefaultsViewTabNavigator, VariableRatePrescriptionWPFView_TabNavigator variableRatePrescriptionWPFViewTabNavigator, IServiceProvider serviceProvider, PrescriptionValidatorService_Desktop prescriptionValidator)
        {
            this.fieldVRDefaultsViewTabNavigator = fieldVRDefaultsViewTabNavigator;
            this.variableRatePrescriptionWPFViewTabNavigator = variableRatePrescriptionWPFViewTabNavigator;
            this.serviceProvider = serviceProvider;
            this.prescriptionValidator = prescriptionValidator;

            fieldName = "";
            landLocation = "";
            cropPlantingName = "";
            fieldWorkOrderDescription = "No";
            copyExistingRxDescription = "No";
            // Writes the field directly instead of the property, so no defaults validation starts
            // before SetField has loaded the defaults and the topic.
            useDefaultAcresAndMap = true;

            Prescriptions = new BindingList<FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel>();
            CropPlantings = new BindingList<FieldVariableRatePrescriptions_AddNew_CropPlanting_View_ViewModel>();
            FieldWorkOrderVMs = new BindingList<FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(FieldVariableRatePrescriptions_AddNew_View);
        }

        bool _isLoading = false;
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        string fieldName;
        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }

        string landLocation;
        public string LandLocation
        {
            get { return landLocation; }
            set
            {
                landLocation = value;
                RaisePropertyChanged("LandLocation");
            }
        }

        string cropPlantingName;
        public string CropPlantingName
        {
            get { return cropPlantingName; }
            set
            {
                cropPlantingName = value;
                RaisePropertyChanged("CropPlantingName");
            }
        }

        string fieldWorkOrderDescription;
        public string FieldWorkOrderDescription
        {
            get { return fieldWorkOrderDescription; }
            set
            {
                fieldWorkOrderDescription = value;
                RaisePropertyChanged("FieldWorkOrderDescription");
            }
        }

        string copyExistingRxDescription;
        public string CopyExistingRxDescription
        {
            get { return copyExistingRxDescription; }
            set
            {
                copyExistingRxDescription = value;
                RaisePropertyChanged("CopyExistingRxDescription");
            }
        }

        bool addToExistingJob;
        public bool AddToExistingJob
        {
            get { return addToExistingJob; }
            set
            {
                addToExistingJob = value;
                RaisePropertyChanged("AddToExistingJob");
            }
        }

        bool _defaultAcresAndMapError;
        public bool DefaultAcresAndMapError
        {
            get { return _defaultAcresAndMapError; }
            set
            {
                _defaultAcresAndMapError = value;
                RaisePropertyChanged("DefaultAcresAndMapError");
            }
        }

        bool useDefaultAcresAndMap;
        public bool UseDefaultAcresAndMap
        {
            get { return useDefaultAcresAndMap; }
            set
            {
                useDefaultAcresAndMap = value;

                // The validation is started without being awaited. DefaultAcresAndMapError can
                // therefore change after this setter has returned and raised its notification.
                CheckIfSourceMapValid();

                RaisePropertyChanged("UseDefaultAcresAndMap");
            }
        }

        bool showAcresAndMapsDontMatchDefaults;
        public bool ShowAcresAndMapsDontMatchDefaults
        {
            get { return showAcresAndMapsDontMatchDefaults; }
            set
            {
                showAcresAndMapsDontMatchDefaults = value;
                RaisePropertyChanged("ShowAcresAndMapsDontMatchDefaults");
            }
        }

        /// <summary>
        /// The selection state that CreateCommand reads. A null fieldWorkOrder means no job is
        /// attached, and a null variableRatePrescriptionToCopy means a prescription is built from
        /// nothing.
        /// </summary>
        CropPlanting? cropPlanting;

        FieldWorkOrder? fieldWorkOrder;

        VariableRatePrescription? variableRatePrescriptionToCopy;

        /// <summary>
        /// The Prescriptions list is filled by SetField, and RefreshChildTabbedViews updates its
        /// rows' TabbedView.
        /// </summary>
        public BindingList<FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel> Prescriptions { get; set; }
        public BindingList<FieldVariableRatePrescriptions_AddNew_CropPlanting_View_ViewModel> CropPlantings { get; set; }
        public BindingList<FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel> FieldWorkOrderVMs { get; set; }

        public async Task SetField(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, Field field)
        {
            App = app;
            this.clientDeviceUser = clientDeviceUser;
            _serviceProvider = clientDeviceUser.CurrentUser.ServiceProvider;

            this.farm = farm;
            _field = field;
            dbinfo = farm.DBInfo;

            // Loaded before CheckIfSourceMapValid, because whether the check is skipped depends on
            // this topic's folder ownership.
            gkFieldTopic = await FieldManager.GKFieldTopic(_field, farm, this.clientDeviceUser);
            this.HeaderText = string.Format("New Rx " + _field.FieldName);

            fieldName = _field.FieldName;
            RaisePropertyChanged("FieldName");

            landLocation = _field.LandLocation;
            RaisePropertyChanged("LandLocation");

            // The defaults must be loaded before the validation call below, since
            // CheckIfSourceMapValid reads their map reference and prescription JSON.
            fieldVRDefault = FieldManager.FieldVRDefault(_field);

            await CheckIfSourceMapValid();

            ViewModelBase_Manager.ClearBindingList<FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel>(Prescriptions);

            // A blank entry goes ahead of the field's existing prescriptions, so the copy list
            // starts with a choice that is not an existing prescription.
            var prescriptionEmtpy = serviceProvider.GetRequiredService<FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel>();
            prescriptionEmtpy.TabbedView = TabbedView;
            prescriptionEmtpy.SetVariableRatePrescriptionEmpty(App, clientDeviceUser, farm, _field);
            this.Prescriptions.Add(prescriptionEmtpy);

            var prescriptions = FieldManager.VariableRatePrescriptions(_field);
            foreach (var prescription in prescriptions)
            {
                var prescriptionN = serviceProvider.GetRequiredService<FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel>();
                prescriptionN.TabbedView = TabbedView;
                prescriptionN.SetVariableRatePrescription(App, clientDeviceUser, farm, _field, prescription);
                this.Prescriptions.Add(prescriptionN);
            }

            CropPlantings.Clear();
            List<CropPlanting> cropPlantings = FieldManager.CropPlantings(_field);
            foreach (CropPlanting cropPlanting in cropPlantings)
            {
                FieldVariableRatePrescriptions_AddNew_CropPlanting_View_ViewModel viewmodel = new FieldVariableRatePrescriptions_AddNew_CropPlanting_View_ViewModel();
                viewmodel.SetCropPlanting(App, clientDeviceUser, cropPlanting);
                CropPlantings.Add(viewmodel);
            }
            // The first planting returned is chosen automatically. SelectCropPlanting also resets
            // the job choice and rebuilds the job list for that planting.
            if (cropPlantings.Count > 0)
            {
                SelectCropPlanting(cropPlantings[0]);
            }

            // GetExistingJobs runs here whether or not a planting was selected above.
            GetExistingJobs();
        }

        /// <summary>
        /// Sets DefaultAcresAndMapError. A missing default map counts as an error without calling
        /// the validator. Otherwise the shared validator is asked to check only the defaults, and
        /// any map error or acres error sets the flag.
        /// </summary>
        private async Task CheckIfSourceMapValid()
        {
            // Validation only runs for the folder owner when the defaults are used and no typed Rx is being copied
            bool ShouldSkipValidation()
            {
                if (!UseDefaultAcresAndMap)
                    return true;

                if (gkFieldTopic == null || !gkFieldTopic.FolderPathOwner)
                    return true;

                // Example: if CopyExistingRxDescription is "No", this is false and validation
                // runs. If a copy is chosen whose PrescriptionType is not empty, this is true and
                // validation is skipped. If the description is not "No" but no prescription is
                // held, the null type also differs from "" and validation is skipped.
                return CopyExistingRxDescription != "No" && variableRatePrescriptionToCopy?.PrescriptionType != "";
            }

            if (ShouldSkipValidation())
            {
                // Clears any earlier error so that a stale flag does not stay on screen after the
                // conditions change.
                DefaultAcresAndMapError = false;
                return;
            }

            if (fieldVRDefault.MapFileReference == null)
            {
                DefaultAcresAndMapError = true;
                return;
            }

            // Use the centralized validation service designed for defaults
            var request = new PrescriptionValidationRequestDesktopDto
            {
                Prescription = new VariableRatePrescriptionDto { PrescriptionJSON = fieldVRDefault.PrescriptionJson },
                VrWarningsText = string.Empty,
                VrDefaultMapFileReference = fieldVRDefault.MapFileReference,
                FieldId = _field.FieldID,
                FarmId = farm.FarmID,
                ValidateDefaultsOnly = true
            };

            var result = await prescriptionValidator.ValidateAsync(request);
            // The flag is true when either kind of default problem is reported, and false only
            // when neither is.
            DefaultAcresAndMapError = result.HasDefaultMapErrors || result.HasDefaultAcresErrors;
        }

        /// <summary>
        /// Builds the job list for the selected planting from its seeding and fertilizer work
        /// orders. Only open orders are kept, and each order ID appears once, with the seeding copy
        /// taken first. Example: seeding gives A (open) and B (closed), fertilizer gives A and C
        /// (open); the result is A and C.
        /// </summary>
        private void GetExistingJobs()
        {
            List<FieldWorkOrder> fieldWorkOrdersSeeding = CropPlantingManager.FieldWorkOrdersWithSeeding(cropPlanting!);
            List<FieldWorkOrder> fieldWorkOrdersFertilizer = CropPlantingManager.FieldWorkOrdersWithFertilizer(cropPlanting!);
            List<FieldWorkOrder> fieldWorkOrdersUnique = new List<FieldWorkOrder>();
            List<Guid> uniqueGuids = new List<Guid>();
            foreach (FieldWorkOrder fieldWorkOrder in fieldWorkOrdersSeeding)
            {
                if (fieldWorkOrder.Open && !uniqueGuids.Contains(fieldWorkOrder.FieldWorkOrderID))
                {
                    uniqueGuids.Add(fieldWorkOrder.FieldWorkOrderID);
                    fieldWorkOrdersUnique.Add(fieldWorkOrder);
                }
            }
            foreach (FieldWorkOrder fieldWorkOrder in fieldWorkOrdersFertilizer)
            {
                if (fieldWorkOrder.Open && !uniqueGuids.Contains(fieldWorkOrder.FieldWorkOrderID))
                {
                    uniqueGuids.Add(fieldWorkOrder.FieldWorkOrderID);
                    fieldWorkOrdersUnique.Add(fieldWorkOrder);
                }
            }

            ViewModelBase_Manager.ClearBindingList<FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel>(FieldWorkOrderVMs);

            // The custom "No" entry always comes first. ChooseFieldWorkOrderCommand treats an
            // entry with an empty ID as choosing no job.
            FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel customViewModel = new();
            customViewModel.SetFieldWorkOrderCustom(App!, clientDeviceUser!, "No");
            FieldWorkOrderVMs.Add(customViewModel);

            // The real jobs are listed with the newest WorkOrderDate first, after the "No" entry.
            fieldWorkOrdersUnique = fieldWorkOrdersUnique.OrderByDescending(e => e.WorkOrderDate).ToList();
            foreach (FieldWorkOrder fieldWorkOrder in fieldWorkOrdersUnique)
            {
                FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel vm = new();
                vm.SetFieldWorkOrder(App, clientDeviceUser!, fieldWorkOrder);
                FieldWorkOrderVMs.Add(vm);
            }
        }

        /// <summary>
        /// Changing the planting drops any chosen job, because the job list belongs to the planting
        /// and is rebuilt below.
        /// </summary>
        private void SelectCropPlanting(CropPlanting cropPlanting)
        {
            this.cropPlanting = cropPlanting;
            CropPlantingName = $"{cropPlanting.CropYear} - {cropPlanting.CropsAndVarietiesPlantedString()}  {cropPlanting.PlantingDescription}";

            fieldWorkOrder = null;
            FieldWorkOrderDescription = "No";

            GetExistingJobs();
        }

        public RelayCommand<ViewModelBaseWPF> ChooseCropPlantingCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModel) =>
                {
                    if (viewModel is FieldVariableRatePrescriptions_AddNew_CropPlanting_View_ViewModel)
                    {
                        FieldVariableRatePrescriptions_AddNew_CropPlanting_View_ViewModel? viewmodel = viewModel as FieldVariableRatePrescriptions_AddNew_CropPlanting_View_ViewModel;
                        // Reads the planting straight from the clicked row's cropPlanting member.
                        SelectCropPlanting(viewmodel!.cropPlanting);
                    }
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChooseFieldWorkOrderCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModel) =>
                {
                    if (viewModel is FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel)
                    {
                        FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel? viewmodel = viewModel as FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel;

                        // An empty ID marks the "No" row added first by GetExistingJobs. Choosing
                        // it detaches any job.
                        if (viewmodel?.ID == Guid.Empty)
                        {
                            FieldWorkOrderDescription = "No";
                            fieldWorkOrder = null;
                        }
                        else
                        {
                            // Ensure JobType is not null
                            var jobType = viewmodel?.JobType ?? "";
                            // A null JobType shows as an empty text at the front, giving " - date
                            // - creator".
                            FieldWorkOrderDescription = $"{jobType} - {viewmodel!.JobDate} - {viewmodel!.CreatedBy}";
                            fieldWorkOrder = viewmodel.fieldWorkOrder;
                        }
                    }
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChoosePrescriptionCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModel) =>
                {
                    if (viewModel is FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel)
                    {
                        FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel? viewmodel = viewModel as FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel;

                        // An empty ID means "do not copy". The form returns to using the defaults
                        // and hides the mismatch warning.
                        if (viewmodel?.ID == Guid.Empty)
                        {
                            CopyExistingRxDescription = "No";
                            variableRatePrescriptionToCopy = null;
                            UseDefaultAcresAndMap = true;
                            ShowAcresAndMapsDontMatchDefaults = false;
                        }
                        else
                        {
                            // The description and the copy source are set before
                            // UseDefaultAcresAndMap, because that setter starts a revalidation
                            // that reads both of them.
                            CopyExistingRxDescription = $"{viewmodel!.PrescriptionDate} - {viewmodel!.PrescriptionType} - {viewmodel!.PrescriptionFileName}";
                            variableRatePrescriptionToCopy = viewmodel!.variableRatePrescription;
                            UseDefaultAcresAndMap = true;
                            // The warning is shown only when the copied prescription's acres or
                            // map differ from defaults that are not blank.
                            ShowAcresAndMapsDontMatchDefaults = !VariableRatePrescription_Manager.AcresAndMapSameAsDefaultOrDefaultIsBlank(variableRatePrescriptionToCopy, fieldVRDefault);
                        }
                    }
                });
            }
        }

        public ICommand CreateCommand
        {
            get
            {
                // Builds the prescription, links it to the chosen job if there is one, applies the
                // defaults if requested, opens it in the editor tab and closes this tab.
                return new DelegateCommand(() =>
                {
                    FarmContact farmContact = Farm_Manager.GetFarmContact(farm, clientDeviceUser!.Contact);

                    VariableRatePrescription variableRatePrescription;

                    if (variableRatePrescriptionToCopy == null)
                    {
                        // With nothing to copy, a fresh prescription is tied to this field, the
                        // selected planting's ID and crop year, and the user's farm contact. It is
                        // saved straight away.
                        variableRatePrescription = new VariableRatePrescription(dbinfo!);
                        variableRatePrescription.FieldID = _field.FieldID;
                        variableRatePrescription.CropPlantingID = cropPlanting!.CropPlantingID;
                        variableRatePrescription.NPKSTotalsCropYear = cropPlanting!.CropYear;
                        variableRatePrescription.FarmContactID = farmContact.FarmContactID;
                        variableRatePrescription.Save();
                    }
                    else
                    {
                        variableRatePrescription = VariableRatePrescription_Manager.CopyAsNew(variableRatePrescriptionToCopy, cropPlanting!, farmContact);
                    }

                    if (fieldWorkOrder != null)
                    {
                        FieldWorkOrder_Manager.AddVariableRatePrescription(fieldWorkOrder, variableRatePrescription);
                    }

                    // if default acreage and workable are turned on use default acres and workable
                    FieldVRDefault fieldVRDefault = FieldManager.FieldVRDefault(_field);
                    if (fieldVRDefault.ExistsInDatabase && useDefaultAcresAndMap)
                    {
                        VariableRatePrescription_Manager.ApplyFieldDefaults(variableRatePrescription, fieldVRDefault);
                    }

                    // The editor tab is opened without awaiting it, and this tab is closed at once
                    // after the call starts.
                    _ = variableRatePrescriptionWPFViewTabNavigator.DisplayVariableRatePrescriptionWPF(TabbedView!, farm, variableRatePrescription);

                    CloseTab();
                    return Task.CompletedTask;
                });
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    CloseTab();
                });
            }
        }

        /// <summary>
        /// Passed to the defaults editor as a callback. Changes made there reload the defaults and
        /// run the check again on this screen.
        /// </summary>
        public async Task ReloadVrDefault()
        {
            fieldVRDefault.Reload();
            await CheckIfSourceMapValid();
        }

        public ICommand OpenUpdateDefaultAcresAndMap
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    fieldVRDefaultsViewTabNavigator.DisplayFieldVRDefaultsView(TabbedView!, farm, _field, true, ReloadVrDefault);
                });
            }
        }

        public override void RefreshChildTabbedViews()
        {
            // The prescription rows were given TabbedView when they were created. This passes on a
            // changed TabbedView so the rows open tabs in the right place.
            foreach (FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel viewmodel in Prescriptions)
            {
                viewmodel.TabbedView = TabbedView;
            }

            base.RefreshChildTabbedViews();
        }

        public override void SubscribeEvents()
        {
            // The guard keeps the handler from being registered twice. The weak event manager does
            // not keep this view model alive through the event source.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Field_EventArgs>.AddHandler(App.crNotificationSource, "Field_Event", On_Field_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Field_EventArgs>.RemoveHandler(App.crNotificationSource, "Field_Event", On_Field_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_Field_Event(object? Source, Field_EventArgs args)
        {
            // The event can fire for any field, so only events for this field are handled. The
            // field is reloaded before its values are read.
            if (args.FieldID == _field.FieldID)
            {
                _field.Reload();
                // Writes the backing fields and raises the notifications by hand, in the same way
                // as SetField.
                fieldName = _field.FieldName;
                RaisePropertyChanged("FieldName");
                landLocation = _field.LandLocation;
                RaisePropertyChanged("LandLocation");
                this.HeaderText = "Field " + _field.FieldName;
            }
        }

        public override void Dispose()
        {
            // Clears the three row lists through ViewModelBase_Manager before the base disposal.
            ViewModelBase_Manager.ClearBindingList<FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel>(Prescriptions);
            ViewModelBase_Manager.ClearBindingList<FieldVariableRatePrescriptions_AddNew_CropPlanting_View_ViewModel>(CropPlantings);
            ViewModelBase_Manager.ClearBindingList<FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel>(FieldWorkOrderVMs);

            base.Dispose();
        }
    }
}

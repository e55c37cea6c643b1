/*
 * Backs the VR map report screen, which lists a farm's reports and shows one selected report in a
 * shared table view model. SetApp sets App and the farm, reads the VR and Rx export flags, loads
 * soil test formats and builds one row view model per report. Selecting a row creates the table
 * view model on first use, loads the chosen report into it and validates every prescription row.
 * Notification events for reports, prescriptions and fields keep the rows current, and they need
 * App from SetApp before SubscribeEvents runs. The table's export status is mirrored into
 * IsExporting.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF
{
    [SRDITransient]
    public class VariableRateMapReport_ViewModel : ViewModelBase
	{
        readonly ISoilTestReportFormatsRepository _soilTestReportFormatsRepository;
        readonly private FieldMapsBlazor3D_TabNavigator _fieldMapsBlazor3DTabNavigator;
        /// <summary>
        /// Set by SetApp; ShowFieldMap3D returns early while it is null, but the commands and event
        /// handlers read it directly.
        /// </summary>
        private CropRecordsClientDB.Farm_Desktop farm1;
        private readonly ClientDeviceUser _clientDeviceUser;
        bool vrEnabled;
        bool rxExportEnabled;
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// The property setter can replace the list, but SetApp keeps this instance and appends the
        /// contact's formats to it.
        /// </summary>
        private BindingList<ISoilTestReportFormat> _soilTestReportFormats = new();
        private bool _isExporting;

        public override Type WPFViewType()
        {
            return typeof(VariableRateMapReport_View);
        }

        public BindingList<ISoilTestReportFormat> SoilTestReportFormats
        {
            get => _soilTestReportFormats;
            set => SetProperty(ref _soilTestReportFormats, value);
        }
        public BindingList<VariableRateMapReport_ReportRow_ViewModel> Reports { get; set; } = new();
        /// <summary>
        /// Plain auto-property with no change notification, so the code raises PropertyChanged by
        /// hand after each assignment.
        /// </summary>
        public VariableRateMapReport_Table_ViewModel? SelectedReport { get; set; } = null;

        public bool VREnabled
        {
            get => vrEnabled;
            set
            {
                vrEnabled = value;
                OnPropertyChanged("VREnabled");
            }

        }

        public bool RxExportEnabled
        {

            get => rxExportEnabled;
            set
            {
                rxExportEnabled = value;
                RaisePropertyChanged(nameof(RxExportEnabled));
            }
        }
        /// <summary>
        /// Follows SelectedReport.ExportStarted through PrescriptionExportStatusChanged, so the
        /// view can reflect a running export.
        /// </summary>
        public bool IsExporting
        {
            get => _isExporting;
            set => SetProperty(ref _isExporting, value);
        }

        public VariableRateMapReport_ViewModel(
            ISoilTestReportFormatsRepository soilTestReportFormatsRepository,
            FieldMapsBlazor3D_TabNavigator fieldMapsBlazor3D_TabNavigator, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _soilTestReportFormatsRepository = soilTestReportFormatsRepository;
            _fieldMapsBlazor3DTabNavigator = fieldMapsBlazor3D_TabNavigator;
            _clientDeviceUser = clientDeviceUser;
            // A new Guid for each instance, passed to Save when a report is added so the save is
            // tagged with this screen.
            SourceScreen = Guid.NewGuid();
            HeaderText = "VR Map Report";
        }

        /// <summary>
        /// Must run before selection, commands or event subscription. The report list is cleared
        /// before it is rebuilt, and rows are added on the UI thread because Reports is bound to
        /// the view.
        /// </summary>
        public void SetApp(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm1)
        {
            App = app;
            this.farm1 = farm1;
            VREnabled = _clientDeviceUser.VREnabled();
            SetRxExportEnabled();

            // Formats depend on the current user's contact; AddRange appends to the existing list
            // rather than replacing it.
            SoilTestReportFormats.AddRange(_soilTestReportFormatsRepository.GetSoilTestFormats(_clientDeviceUser.Contact));

            // If clearing or fetching the reports throws, the exception is caught and ignored, and
            // this method then does not set LoadingData to false.
            try
            {
                ViewModelBase_Manager.ClearBindingList(Reports);
                // Fetched before the UI-thread block; only creating the row view models and adding
                // them to Reports happens inside it.
                List<VariableRateMapReportStruct> variableRateMapReportStructs = Farm_Manager.VariableRateMapReportStructs(farm1);

                RunOnUIThread(() =>
                {

                    foreach (VariableRateMapReportStruct variableRateMapReportStruct in variableRateMapReportStructs)
                    {
                        VariableRateMapReport_ReportRow_ViewModel dCI = new();
                        dCI.SetVariableRateMapReportStruct(farm1, variableRateMapReportStruct);
                        Reports.Add(dCI);
                    }
                    LoadingData = false;
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The user's own setting is checked first, and company permissions are read only when it
        /// is off. Either source alone turns export on: a user setting of false with a company
        /// permission of true gives true.
        /// </summary>
        void SetRxExportEnabled()
        {
            RxExportEnabled = ClientDeviceUserSettings_Manager.HasRxExportEnabled(_clientDeviceUser);
            if (!RxExportEnabled)
            {
                var permissions = new CompanyPermissions(_clientDeviceUser.dbinfo, _clientDeviceUser.Contact.CompanyID);
                RxExportEnabled = permissions.RxExportEnabled;
            }
        }

        /// <summary>
        /// The table view model is resolved and wired only the first time a row is selected, then
        /// reused for later selections. SetReport is awaited before rows are flattened, so the
        /// prescription lists being validated belong to the newly chosen report.
        /// </summary>
        async Task SelectedRow(VariableRateMapReport_ReportRow_ViewModel variableRateMapReportDateListViewModel)
        {
            if (SelectedReport == null)
            {
                SelectedReport = _serviceProvider.GetRequiredService<VariableRateMapReport_Table_ViewModel>();
                SelectedReport.TabbedView = TabbedView;
                // Attached only once because the table is created once. Dispose removes this
                // handler.
                SelectedReport.ExportStatusChanged += PrescriptionExportStatusChanged;
                RaisePropertyChanged(nameof(SelectedReport));
            }

            await SelectedReport.SetReport(App, _clientDeviceUser, farm1, variableRateMapReportDateListViewModel.variableRateMapReport, RxExportEnabled);

            // Clearing every row first leaves only the chosen row marked as selected.
            foreach (VariableRateMapReport_ReportRow_ViewModel report in Reports)
                report.Selected = false;

            variableRateMapReportDateListViewModel.Selected = true;

            // Flatten rows and validate in parallel
            var allPrescriptionRows = SelectedReport.Prescriptions
                .Concat(SelectedReport.PrescriptionGroups.SelectMany(g => g.Prescriptions))
                .ToList();

            // Top-level and grouped prescriptions are validated in one pass with at most 8 running
            // at once. With 20 rows, 8 validations start and the rest wait for free slots.
            var parallelOptions = new System.Threading.Tasks.ParallelOptions { MaxDegreeOfParallelism = 8 };

            await System.Threading.Tasks.Parallel.ForEachAsync(allPrescriptionRows, parallelOptions,
                async (rxRow, ct) =>
                {
                    await rxRow.ValidatePrescriptionsRows();
                });

        }

        /// <summary>
        /// Copies the table's ExportStarted flag into IsExporting, which raises change notification
        /// for the view.
        /// </summary>
        private void PrescriptionExportStatusChanged(object? sender, EventArgs e)
        {
            IsExporting = SelectedReport.ExportStarted;
        }

        #region Commands    
        /// <summary>
        /// Creates and saves a new report for the farm, linked to the farm contact of the current
        /// user. The new row is added and the list sorted before the row is selected, so the table
        /// loads the report that was just saved.
        /// </summary>
        public ICommand AddReportCommand => new DelegateCommand(async () =>
        {
            VariableRateMapReport variableRateMapReport = new(farm1.DBInfo);
            variableRateMapReport.FarmID = farm1.FarmID;

            FarmContact farmContact = Farm_Manager.GetFarmContact(farm1, _clientDeviceUser.Contact);

            variableRateMapReport.FarmContactID = farmContact.FarmContactID;
            variableRateMapReport.Save(SourceScreen);

            VariableRateMapReport_ReportRow_ViewModel variableRateMapReportDateListViewModel = new();
            variableRateMapReportDateListViewModel.SetVariableRateMapReport(farm1, variableRateMapReport);

            Reports.Add(variableRateMapReportDateListViewModel);
            CropRecordsWPF.Helper.BindingListHelper.Sort(Reports);
            await SelectedRow(variableRateMapReportDateListViewModel);
        });

        /// <summary>
        /// Each read of this property creates a new command bound to ShowFieldMap3D.
        /// </summary>
        public ICommand Show3DViewerCommand => new DelegateCommand(ShowFieldMap3D);
        #endregion

        #region Event Handling

        /// <summary>
        /// Handlers are added only while SubscribedToEvents is false. WeakEventManager lets the
        /// notification source deliver events without holding this view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VariableRateMapReport_EventArgs>.AddHandler(App.crNotificationSource, "VariableRateMapReport_Event", On_VariableRateMapReport_Event);
                WeakEventManager<CREventSource, VariableRatePrescription_EventArgs>.AddHandler(App.crNotificationSource, "VariableRatePrescription_Event", On_VariableRatePrescription_Event);
                WeakEventManager<CREventSource, Field_EventArgs>.AddHandler(App.crNotificationSource, "Field_Event", On_Field_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Mirrors SubscribeEvents and removes the same three handlers only while
        /// SubscribedToEvents is true.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VariableRateMapReport_EventArgs>.RemoveHandler(App.crNotificationSource, "VariableRateMapReport_Event", On_VariableRateMapReport_Event);
                WeakEventManager<CREventSource, VariableRatePrescription_EventArgs>.RemoveHandler(App.crNotificationSource, "VariableRatePrescription_Event", On_VariableRatePrescription_Event);
                WeakEventManager<CREventSource, Field_EventArgs>.RemoveHandler(App.crNotificationSource, "Field_Event", On_Field_Event);
            }

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Acts only on update events while a report is loaded. Only the first row with the
        /// matching prescription ID is refreshed and then validated again.
        /// </summary>
        private async void On_VariableRatePrescription_Event(object? sender, VariableRatePrescription_EventArgs args)
        {
            if (SelectedReport is { } && args.EventTypeVerb == CREventTypeVerb.Update)
            {
                VariableRateMapReport_PrescriptionRow_ViewModel? prescriptionRow = FindPrescriptionRow(x => x.VRRatePrecriptionID == args.VariableRatePrescriptionID);
                if (prescriptionRow != null)
                {
                    prescriptionRow.RefreshReportPrescription();
                    await prescriptionRow.ValidatePrescriptionsRows();
                }
            }
        }

        /// <summary>
        /// Every prescription row on the updated field is refreshed, and each is validated in turn,
        /// one after another.
        /// </summary>
        private async void On_Field_Event(object? sender, Field_EventArgs args)
        {
            if (SelectedReport is { } && args.EventTypeVerb == CREventTypeVerb.Update)
            {
                List<VariableRateMapReport_PrescriptionRow_ViewModel> prescriptionRows = FindAllPrescriptionRows(
                    x => x.Field?.FieldID == args.FieldID);

                foreach (var prescriptionRow in prescriptionRows)
                {
                    prescriptionRow.RefreshReportPrescription();
                    await prescriptionRow.ValidatePrescriptionsRows();
                }
            }
        }

        /// <summary>
        /// Top-level prescriptions are searched first, and the groups are searched only when none
        /// matches. Returns null if no row matches. Callers check SelectedReport before calling
        /// this method.
        /// </summary>
        VariableRateMapReport_PrescriptionRow_ViewModel? FindPrescriptionRow(Func<VariableRateMapReport_PrescriptionRow_ViewModel, bool> predicate)
        {
            VariableRateMapReport_PrescriptionRow_ViewModel? row = SelectedReport.Prescriptions.FirstOrDefault(predicate);
            if (row == null)
            {
                row = SelectedReport.PrescriptionGroups
                    .SelectMany(g => g.Prescriptions)
                    .FirstOrDefault(predicate);
            }

            return row;
        }

        /// <summary>
        /// Returns all matches, with top-level rows before grouped rows, or an empty list when none
        /// match.
        /// </summary>
        List<VariableRateMapReport_PrescriptionRow_ViewModel> FindAllPrescriptionRows(Func<VariableRateMapReport_PrescriptionRow_ViewModel, bool> predicate)
        {
            var list = SelectedReport.Prescriptions.Where(predicate).ToList();
            list.AddRange(SelectedReport.PrescriptionGroups.SelectMany(g => g.Prescriptions).Where(predicate));

            return list;
        }

        /// <summary>
        /// Events for other farms are ignored. An update refreshes the matching rows, and a destroy
        /// removes them; when the destroyed report is the one shown, the table is also cleared from
        /// the view.
        /// </summary>
        private void On_VariableRateMapReport_Event(object? sender, VariableRateMapReport_EventArgs e)
        {
            if (e.FarmID == farm1.FarmID)
            {
                if (e.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(Reports, e.VariableRateMapReportID);
                }
                else if (e.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(Reports, e.VariableRateMapReportID);
                    if (SelectedReport is { } && SelectedReport.VariableRateMapReportID == e.VariableRateMapReportID)
                    {
                        SelectedReport = null;
                        RaisePropertyChanged(nameof(SelectedReport));
                    }
                }
            }
        }

        /// <summary>
        /// Each read builds a new command that forwards the clicked row to SelectedRow.
        /// </summary>
        public RelayCommand<VariableRateMapReport_ReportRow_ViewModel> SelectedRowCommand
        {
            get
            {
                return new RelayCommand<VariableRateMapReport_ReportRow_ViewModel>(async (row) =>
                {
                    await SelectedRow(row);
                });
            }
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Clears the rows and unhooks the export status handler from the table, if one was
        /// created, before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Reports);
            if (SelectedReport != null)
            {
                SelectedReport.ExportStatusChanged -= PrescriptionExportStatusChanged;
            }
            base.Dispose();
        }

        #endregion
        /// <summary>
        /// Passes the current TabbedView to the table so that its own navigation uses the same tab
        /// host.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            if (SelectedReport is not null)
                SelectedReport.TabbedView = TabbedView;

            base.RefreshChildTabbedViews();
        }

        /// <summary>
        /// Only top-level prescriptions are checked for a field, not grouped ones. The field is
        /// looked up by ID in farm1.Fields() so that the farm's own Field instance is used. If the
        /// farm has no fields, nothing is opened.
        /// </summary>
        private void ShowFieldMap3D()
        {
            if (TabbedView is null || farm1 is null) return;

            // Find the field from the first prescription row so the map opens
            // with the correct field rather than whichever is first in the list
            Field? field = null;
            VariableRateMapReport_PrescriptionRow_ViewModel? firstPrescription = SelectedReport?.Prescriptions?.FirstOrDefault();
            if (firstPrescription?.Field is not null)
            {
                field = farm1.Fields().FirstOrDefault(f => f.FieldID == firstPrescription.Field.FieldID);
            }
            // Fall back to first field in farm if no prescription field found
            field ??= farm1.Fields().FirstOrDefault();

            if (field is null) return;

            _fieldMapsBlazor3DTabNavigator.DisplayFieldMapsBlazor3D(TabbedView, farm1, field, true, false);
        }
    }
}

/*
 * Backs the editing screen for one variable rate map report. It loads the report's header values
 * and its prescriptions into bindable lists of row and group view models, keeps those lists in
 * step with change events, and drives printing, reordering, grouping and the prescription export
 * wizard. SetReport has to run first: it stores the app, farm, user and report that the commands
 * and handlers read, initialises the prescription generator and the export wizard, and then fills
 * the lists. The grouping commands move row view models between the flat Prescriptions list and a
 * group's own list. SourceScreen tags saves made by this instance so that report update events it
 * caused itself are skipped.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Company.CompanyDefaultSoilTestFormat;
using CropRecordsPCL.Prescriptions;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;
using SoilTestsCustomReportsView_TabNavigator = DalbeZo.Views.MainWPF.TabbedView.SoilTestsCustomReportsView_TabNavigator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using RenraTec.Prescriptions;
using CropRecordsWPF.Helper;
using RxExportWizardPages = DalbeZo.Views.VariableRate.RxExportWizard.RxExportWizardPages;
using RxExportWizard_ViewModel = DalbeZo.Views.VariableRate.RxExportWizard.RxExportWizard_ViewModel;
using ExportStatusValues = CropRecordsPCL.SwatConstants.VariableRatePrescriptions.ExportStatus.Values;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF
{
    [SRDITransient]
    public class VariableRateMapReport_Table_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only by OpenEditSoilTestFormatsCommand to open the soil test custom reports view in
        /// the current TabbedView for the current farm.
        /// </summary>
        private readonly SoilTestsCustomReportsView_TabNavigator _soilTestsCustomReportsViewTabNavigator;
        public override Type WPFViewType()
        {
            return typeof(CropRecordsClientDB.VariableRateMapReport);
        }

        /// <summary>
        /// Exposes the injected export wizard view model so the view can bind to it; the same
        /// instance is initialised in SetReport and reused each time the wizard is opened.
        /// </summary>
        public RxExportWizard_ViewModel RxExportWizardViewModel => _rxExportWizardViewModel;

        #region Properties

        /// <summary>
        /// Stays Guid.Empty until SetReport runs; On_VariableRateMapReport_Event compares incoming
        /// event ids against this value, and group loading and new groups use it as the owning
        /// report id.
        /// </summary>
        private Guid _variableRateMapReportId = Guid.Empty;
        public Guid VariableRateMapReportID
        {
            get { return _variableRateMapReportId; }
            set { SetProperty(ref _variableRateMapReportId, value); }
        }

        /// <summary>
        /// The report entity being edited; set in SetReport and read by every print, move, delete
        /// and event path, so those paths assume SetReport has already run.
        /// </summary>
        private VariableRateMapReport _variableRateMapReport;
        public VariableRateMapReport VariableRateMapReport
        {
            get { return _variableRateMapReport; }
            set { SetProperty(ref _variableRateMapReport, value); }
        }

        /// <summary>
        /// When true, PrintRxReport builds the summary report through
        /// GenerateVariableRateRxSummaryReport instead of the plain Rx report.
        /// </summary>
        private bool _includeCropPlantingSummaryReport;
        public bool IncludeCropPlantingSummaryReport
        {
            get { return _includeCropPlantingSummaryReport; }
            set { SetProperty(ref _includeCropPlantingSummaryReport, value); }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Raw report prescription records as returned by VariableRateMapReport_Manager;
        /// LoadPrescriptionDataList refills this list and builds one row view model per entry.
        /// </summary>
        private BindingList<VariableRateMapReportPrescription> _variableRateMapReportPrescriptions = new();
        public BindingList<VariableRateMapReportPrescription> VariableRateMapReportPrescriptions
        {
            get { return _variableRateMapReportPrescriptions;  }
            set { SetProperty(ref _variableRateMapReportPrescriptions, value); }
        }

        private readonly VariableRateMapReportXmlLoader _variableRateMapReportXmlLoader;
        private readonly VariableRateRxReportXmlLoader _variableRateRxReportXmlLoader;
        private readonly VariableRateRxSummaryReportXMLLoader _variableRateRxSummaryReportXmlLoader;
        private Farm_Desktop _farm;
        private ClientDeviceUser _clientDeviceUser;

        /// <summary>
        /// Group view models; filled only when RxExportEnabled is true, so with export disabled
        /// this list stays empty and every row lands in the flat Prescriptions list.
        /// </summary>
        private BindingList<VariableRateMapReport_PrescriptionGroup_ViewModel> _prescriptionGroups = new();
        public BindingList<VariableRateMapReport_PrescriptionGroup_ViewModel> PrescriptionGroups
        {
            get { return _prescriptionGroups;  }
            set { SetProperty(ref _prescriptionGroups, value); }
        }

        /// <summary>
        /// Returns the checked groups as a snapshot list, so later changes to PrescriptionGroups do
        /// not affect a list already taken.
        /// </summary>
        private List<VariableRateMapReport_PrescriptionGroup_ViewModel> SelectedPrescriptionGroups()
        {
            return PrescriptionGroups.Where(g => g.IsChecked).ToList(); ;
        }

        /// <summary>
        /// Holds only the rows that are not shown inside a group; grouped rows live in their
        /// group's Prescriptions list instead, which is why the print and export paths read both
        /// lists.
        /// </summary>
        private BindingList<VariableRateMapReport_PrescriptionRow_ViewModel> _prescriptions = new();
        public BindingList<VariableRateMapReport_PrescriptionRow_ViewModel> Prescriptions
        {
            get { return _prescriptions;  }
            set { SetProperty(ref _prescriptions, value); }
        }

        /// <summary>
        /// Checked rows from the flat list only; rows inside groups are reached through
        /// SelectedPrescriptionGroups.
        /// </summary>
        private List<VariableRateMapReport_PrescriptionRow_ViewModel> SelectedPrescriptions()
        {
            return Prescriptions.Where(p => p.IsChecked).ToList();
        }

        private IVariableRateMapReportPrescriptionGroupRepository _variableRateMapReportPrescriptionGroupRepository;
        private readonly ReportsLauncher _reportsLauncher;
        private VariableRatePrescriptionGenerator _variableRatePrescriptionGenerator;

        private ICompanyDefaultSoilTestRepository _companyDefaultSoilTestFormatRepository;
        private readonly IServiceProvider _serviceProvider;
        private ISoilTestReportFormatsRepository _soilTestReportFormatsRepository;
        /// <summary>
        /// Initialised in SetReport and subscribed to in OpenExportWizard; its event handlers are
        /// detached again in OnWizardClosed.
        /// </summary>
        private RxExportWizard_ViewModel _rxExportWizardViewModel;

        /// <summary>
        /// Chosen by the caller of SetReport; it decides whether groups are loaded and whether a
        /// row with a group id is placed inside its group.
        /// </summary>
        private bool _rxExportEnabled = false;
        public bool RxExportEnabled
        {
            get { return _rxExportEnabled; }
            set { SetProperty(ref _rxExportEnabled, value); }
        }

        /// <summary>
        /// Set to true once the wizard has been opened with its DTOs and back to false in
        /// OnWizardClosed.
        /// </summary>
        private bool rxExportWizardOpen = false;
        public bool RxExportWizardOpen
        {
            get { return rxExportWizardOpen; }
            set { SetProperty(ref rxExportWizardOpen, value); }
        }

        /// <summary>
        /// A display string, not a date; GenerateVariableRateRxSummaryReport parses it back with
        /// DateTime.TryParse and falls back to the current time if parsing fails.
        /// </summary>
        private string _reportDate;
        public string ReportDate
        {
            get { return _reportDate; }
            set { SetProperty(ref _reportDate, value); }
        }

        private string _createdBy;
        public string CreatedBy
        {
            get { return _createdBy; }
            set { SetProperty(ref _createdBy, value); }
        }

        /// <summary>
        /// Taken from the user in SetReport and passed to each group view model, including groups
        /// made by NewRxGroupCommand.
        /// </summary>
        private bool _vrEnabled;
        public bool VREnabled
        { 
            get { return _vrEnabled; }
            set { SetProperty(ref _vrEnabled, value); }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            // Only an actual change is written back. The entity is reloaded first so the
            // comparison and the save work against the stored values rather than a stale copy, and
            // the save carries SourceScreen so the resulting update event is skipped by this
            // instance.
            set
            {
                if (SetProperty(ref _description, value))
                {
                    _variableRateMapReport.Reload();
                    // Skips the save when the stored description already matches, for example
                    // after a reload triggered by another screen's edit.
                    if (_variableRateMapReport.Description != _description)
                    {
                        _variableRateMapReport.Description = _description;
                        _variableRateMapReport.Save(SourceScreen);
                    }
                }
            }
        }

        /// <summary>
        /// When true, both print paths use only checked rows and checked groups and refuse to print
        /// if nothing is checked; when false, PrintReport passes an empty id list and PrintRxReport
        /// takes rows without errors or with printing allowed.
        /// </summary>
        private bool _printOnlySelectedFields;
        public bool PrintOnlySelectedFields
        {
            get { return _printOnlySelectedFields;  }
            set { SetProperty(ref _printOnlySelectedFields, value); }
        }

        private BindingList<ISoilTestReportFormat> _soilTestReportFormats = new();
        public BindingList<ISoilTestReportFormat> SoilTestReportFormats
        {
            get { return _soilTestReportFormats; }
            set { SetProperty(ref _soilTestReportFormats, value); }
        }

        /// <summary>
        /// A null value means PrintRxReport falls back to the company default format;
        /// PrintOptionsToggleCommand re-resolves this value by id after reloading the format list.
        /// </summary>
        private ISoilTestReportFormat _soilTestReportFormatOverride;
        public ISoilTestReportFormat SoilTestReportFormatOverride
        {
            get { return _soilTestReportFormatOverride; }
            set { SetProperty(ref _soilTestReportFormatOverride, value); }
        }

        private bool _printOptionsFlyoutOpen;
        public bool PrintOptionsFlyoutOpen
        {
            get { return _printOptionsFlyoutOpen; }
            set { SetProperty(ref _printOptionsFlyoutOpen, value); }
        }

        /// <summary>
        /// Set at the start of both print paths and cleared in their finally blocks, so it is reset
        /// on early returns and on exceptions too.
        /// </summary>
        private bool _isPrinting;
        public bool IsPrinting
        {
            get { return _isPrinting; }
            set { SetProperty(ref _isPrinting, value); }
        }

        #endregion

        /// <summary>
        /// Only stores the injected services and sets fixed values; no report data is loaded until
        /// SetReport is called.
        /// </summary>
        public VariableRateMapReport_Table_ViewModel(
            VariableRateMapReportXmlLoader variableRateMapReportXmlLoader,
            VariableRateRxReportXmlLoader variableRateRxReportXmlLoader,
            IVariableRateMapReportPrescriptionGroupRepository variableRateMapReportPrescriptionGroupRepository,
            ReportsLauncher reportsLauncher,
            VariableRatePrescriptionGenerator variableRatePrescriptionGenerator,
            VariableRateRxSummaryReportXMLLoader variableRateRxSummaryReportXmlLoader,
            ICompanyDefaultSoilTestRepository companyDefaultSoilTestFormatRepository,
            ISoilTestReportFormatsRepository soilTestReportFormatsRepository,
            RxExportWizard_ViewModel rxExportWizardViewModel,
            IServiceProvider serviceProvider,
            SoilTestsCustomReportsView_TabNavigator soilTestsCustomReportsViewTabNavigator)
        {
            _soilTestsCustomReportsViewTabNavigator = soilTestsCustomReportsViewTabNavigator;
            _variableRateMapReportXmlLoader = variableRateMapReportXmlLoader;
            _variableRateRxReportXmlLoader = variableRateRxReportXmlLoader;
            _variableRateMapReportPrescriptionGroupRepository = variableRateMapReportPrescriptionGroupRepository;
            _reportsLauncher = reportsLauncher;
            _variableRatePrescriptionGenerator = variableRatePrescriptionGenerator;
            _variableRateRxSummaryReportXmlLoader = variableRateRxSummaryReportXmlLoader;
            _companyDefaultSoilTestFormatRepository = companyDefaultSoilTestFormatRepository;
            _soilTestReportFormatsRepository = soilTestReportFormatsRepository;
            _serviceProvider = serviceProvider;
            _rxExportWizardViewModel = rxExportWizardViewModel;

            HeaderText = "Edit VR Map Report";
            // A fresh id for each instance, so update events raised by this view model's own saves
            // can be told apart from those raised by other screens.
            SourceScreen = Guid.NewGuid();
        }
        /// <summary>
        /// The order matters: the farm, user and RxExportEnabled must be set before the generator
        /// and wizard are initialised and before LoadPrescriptionDataList, which reads all of them
        /// together with VREnabled and VariableRateMapReportID.
        /// </summary>
        public async Task SetReport(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, VariableRateMapReport variableRateMapReport, bool rxExportEnabled)
        {
            App = app;
            _farm = farm;
            _clientDeviceUser = clientDeviceUser;
            RxExportEnabled = rxExportEnabled;
            _variableRatePrescriptionGenerator.Init(_farm, clientDeviceUser);
            await _rxExportWizardViewModel.Init(_farm, clientDeviceUser);

            VREnabled = clientDeviceUser.VREnabled();
            // The report is assigned before GetVRMRData, which reads the backing field directly.
            VariableRateMapReport = variableRateMapReport;
            VariableRateMapReportID = variableRateMapReport.VariableRateMapReportID;
            GetVRMRData();
            await LoadPrescriptionDataList();

        }

        private void GetVRMRData()
        {
            // Produces an abbreviated weekday, abbreviated month, day without a leading zero and
            // four-digit year; this same string is later passed to the report loaders.
            ReportDate = _variableRateMapReport.ReportDate.ToString("ddd, MMM d, yyyy");
            // Assumes the report has a farm contact with a contact attached; nothing here checks
            // for null.
            CreatedBy = _variableRateMapReport.FarmContact.Contact.FullName;
            // Writes the backing field instead of the property, so loading the value does not run
            // the setter's reload-and-save logic; the explicit notification then updates the
            // binding.
            _description = _variableRateMapReport.Description;
            base.RaisePropertyChanged(nameof(Description));
        }

        /// <summary>
        /// Rebuilds all three lists from scratch. Groups are loaded before the row loop because
        /// each row with a group id is looked up among PrescriptionGroups to decide where it goes.
        /// </summary>
        private async Task LoadPrescriptionDataList()
        {
            // Clearing first keeps repeated calls from duplicating rows or groups.
            Prescriptions.Clear();
            PrescriptionGroups.Clear();
            VariableRateMapReportPrescriptions.Clear();

            VariableRateMapReportPrescriptions.AddRange(
                VariableRateMapReport_Manager.VariableRateMapReportPrescriptions(VariableRateMapReport)
            );

            if (RxExportEnabled)
            {
                PrescriptionGroups.AddRange(
                    await _variableRateMapReportPrescriptionGroupRepository.GetForMapReport(VariableRateMapReportID)
                        .ContinueWith(x =>
                        {
                            // A faulted or cancelled repository task, or a null result, gives null
                            // here instead of rethrowing the task's exception.
                            if (x.Status == TaskStatus.RanToCompletion && x.Result != null)
                            {
                                // Each group entity is reconstructed from its id against the
                                // user's database, and the group view model receives callbacks for
                                // checkbox changes, ungrouping a row and deleting the group.
                                return x.Result.Select(group =>
                                    new VariableRateMapReport_PrescriptionGroup_ViewModel(new VariableRateMapReportPrescriptionGroup(_clientDeviceUser.dbinfo, group.VariableRateMapReportPrescriptionGroupID), Prescription_CheckBoxValueChanged, (rxId, gId) => UngroupPrescription(rxId, gId), (gId) => DeleteGroup(gId), VREnabled)
                                ).ToList();
                            }
                            else
                            {
                                return null;
                            }
                        })
                );
            }

            foreach (var vrprescription in VariableRateMapReportPrescriptions)
            {
                // Each row view model is resolved from the service provider, so every report
                // prescription gets its own instance configured through
                // SetPrescriptionDetailReport.
                var vm = _serviceProvider.GetRequiredService<VariableRateMapReport_PrescriptionRow_ViewModel>();
                vm.SetPrescriptionDetailReport(VariableRateMapReport, _clientDeviceUser, _farm, vrprescription, RxExportEnabled, _serviceProvider);
                vm.TabbedView = TabbedView;
                // This subscription is what keeps SelectAll in step when a row's checkbox changes.
                vm.CheckBoxValueChanged += Prescription_CheckBoxValueChanged;

                // A row is placed inside a group only when export is enabled, it carries a
                // non-empty group id and that group was actually loaded; in every other case it
                // goes to the flat list.
                if (RxExportEnabled && vrprescription.VariableRateMapReportPrescriptionGroupID != Guid.Empty)
                {
                    var group = PrescriptionGroups.FirstOrDefault(x => x.VariableRateMapReportPrescriptionGroupId == vrprescription.VariableRateMapReportPrescriptionGroupID);
                    if (group != null)
                    {
                        vm.IsGrouped = true;
                        group.Prescriptions.Add(vm);
                    }
                    else
                    {
                        // A group id that matches no loaded group falls back to the flat list, so
                        // the row stays visible.
                        Prescriptions.Add(vm);
                    }
                }
                else
                {
                    Prescriptions.Add(vm);
                }
            }
        }

        /// <summary>
        /// This command and AddPrescriptionsCommand are created once and cached; the other command
        /// properties below build a new DelegateCommand on every get.
        /// </summary>
        private ICommand deleteReportCommand;
        public ICommand DeleteReportCommand
        {
            get
            {
                return deleteReportCommand ?? (deleteReportCommand = new DelegateCommand(DeleteReportAction));
            }
        }

        /// <summary>
        /// Asks for OK/Cancel confirmation first; the delete is tagged with SourceScreen like the
        /// other saves from this instance.
        /// </summary>
        private void DeleteReportAction()
        {
            if (MessageBox.Show("Are you sure you want to completely delete this report?", "Confirm Delete!", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                _variableRateMapReport.Delete(SourceScreen);
            }
        }

        private ICommand addPrescriptionsCommand;
        public ICommand AddPrescriptionsCommand
        {
            get
            {
                return addPrescriptionsCommand ?? (addPrescriptionsCommand = new DelegateCommand(AddPrescriptionsAction));
            }
        }

        /// <summary>
        /// Opens a separate 1000 by 800 resizable window where prescriptions for this report and
        /// farm are chosen.
        /// </summary>
        private void AddPrescriptionsAction()
        {
            var viewModel = new VariableRateMapReport_AddPrescriptions_ViewModel();
            viewModel.SetVariableRateMapReport(App, _farm, _variableRateMapReport);

            App.DisplayWPFWindow(null, "Select Prescriptions", System.Windows.ResizeMode.CanResizeWithGrip, new VariableRateMapReport_AddPrescriptions_View(), viewModel, 1000, 800);
        }

        public ICommand OpenEditSoilTestFormatsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestsCustomReportsViewTabNavigator.DisplaySoilTestsCustomReportsView(TabbedView, _farm);
                });
            }
        }

        /// <summary>
        /// Clearing the override makes the next Rx print use the company default soil test format.
        /// </summary>
        public ICommand ClearSoilTestFormatOverrideCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SoilTestReportFormatOverride = null;
                });
            }
        }

        /// <summary>
        /// The three report print commands differ only in the stylesheet name handed to
        /// PrintReport.
        /// </summary>
        public ICommand PrintReportCommand
        {
            get {
                return new DelegateCommand(() =>
                {
                    PrintReport("VariableRateMapsReport.xsl");
                });
            } 
        }

        public ICommand PrintNPKSReport1Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    PrintReport("VariableRateMapsNPKSReport1.xsl");
                });
            }
        }

        public ICommand PrintNPKSReport2Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    PrintReport("VariableRateMapsNPKSReport2.xsl");
                });
            }
        }

        /// <summary>
        /// The three Rx print commands differ only in the two flags: neither, actuals only, or
        /// actuals plus annual actuals.
        /// </summary>
        public ICommand PrintRxReportCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await PrintRxReport(false, false);
                });
            }
        }

        public ICommand PrintRxReportCommandWithActuals
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await PrintRxReport(true, false);
                });
            }
        }
        public ICommand PrintRxReportCommandWithAnnualsActuals
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await PrintRxReport(true, true);
                });
            }
        }

        /// <summary>
        /// The work runs on a started task that is not awaited, so the command returns at once and
        /// IsPrinting tells the view that printing is in progress.
        /// </summary>
        private void PrintReport(string reportXslFileName)
        {
            (new Task(() =>
            {
                try
                {
                    IsPrinting = true;
                    if (_variableRateMapReport != null)
                    {
                        // Stays empty when PrintOnlySelectedFields is false, and the loader is
                        // called with that empty list.
                        var prescriptions = new List<Guid>();
                        if (PrintOnlySelectedFields)
                        {
                            // With only-selected printing on, at least one checked row or checked
                            // group is needed; otherwise a message is shown and the finally block
                            // still clears IsPrinting.
                            if (!Prescriptions.Any(x => x.IsChecked) && !PrescriptionGroups.Any(y => y.IsChecked))
                            {
                                MessageBox.Show("Please select at least one prescription to print. ", "Print Failed");
                                return;
                            }

                            prescriptions.AddRange(Prescriptions.Where(prescription => prescription.IsChecked).Select(prescription => prescription.VRRatePrecriptionID));
                            // A checked group contributes all of its rows, whether or not those
                            // rows are themselves checked.
                            prescriptions.AddRange(PrescriptionGroups.Where(x => x.IsChecked).SelectMany(x => x.Prescriptions).Select(x => x.VRRatePrecriptionID));
                        }

                        var report01 = new VariableRateMapReportXML(reportXslFileName);

                        // Fills the report object with the report entity, the user's contact and
                        // the chosen prescription ids before it is printed and launched as a PDF.
                        _variableRateMapReportXmlLoader.LoadReport(report01, _variableRateMapReport, _clientDeviceUser.Contact, prescriptions);

                        _reportsLauncher.PrintAndLaunchPDF(report01);
                    }
                }
                finally
                {
                    IsPrinting = false;
                }
            })).Start();
        }

        /// <summary>
        /// Awaited on the calling thread, unlike PrintReport. It picks the prescriptions, resolves
        /// the soil test format, then builds either the summary report or the plain Rx report and
        /// launches it as a PDF.
        /// </summary>
        private async Task PrintRxReport(bool showActuals, bool showAnnualActuals)
        {
            try
            {
                IsPrinting = true;
                if (_variableRateMapReport != null)
                {
                    var selectedPrescriptions = new List<IVariableRatePrescription>();
                    if (PrintOnlySelectedFields)
                    {
                        if (!Prescriptions.Any(x => x.IsChecked) && !PrescriptionGroups.Any(y => y.IsChecked))
                        {
                            MessageBox.Show("Please select at least one prescription to print. ", "Print Failed");
                            return;
                        }

                        selectedPrescriptions.AddRange(Prescriptions.Where(prescription => prescription.IsChecked).Select(prescription => prescription.Prescription));
                        selectedPrescriptions.AddRange(PrescriptionGroups.Where(x => x.IsChecked).SelectMany(x => x.Prescriptions).Select(x => x.Prescription));
                    }
                    else
                    {
                        // Without only-selected printing, every row from the flat list and from
                        // all groups is included unless it has errors and is not allowed for print
                        // only.
                        selectedPrescriptions.AddRange(Prescriptions.Where(x => !x.HasErrors || x.IsPrintOnlyAllowed).Select(x => x.Prescription));
                        selectedPrescriptions.AddRange(PrescriptionGroups.SelectMany(x => x.Prescriptions).Where(x => !x.HasErrors || x.IsPrintOnlyAllowed).Select(x => x.Prescription));
                    }

                    ISoilTestReportFormat soilTestFormat;
                    // With no override, the company default format is looked up. If that id is not
                    // among the formats returned by the repository, soilTestFormat ends up null.
                    if(SoilTestReportFormatOverride == null)
                    {
                        // The company default is looked up by the user's company id; the result is
                        // used without a null check.
                        var companyFormat = _companyDefaultSoilTestFormatRepository.GetByID(_clientDeviceUser.Contact.CompanyID);
                        var soilTestFormatId = companyFormat.SoilTestReportFormatID;
                        soilTestFormat = _soilTestReportFormatsRepository.GetSoilTestFormats(_clientDeviceUser.Contact).FirstOrDefault(x => x.SoilTestReportFormatID == soilTestFormatId);

                    }
                    else
                    {
                        soilTestFormat = SoilTestReportFormatOverride;
                    }

                    // This check runs after the format lookup, so it also catches the case where
                    // every row was filtered out for errors, for example three rows that all have
                    // errors and none allowed for print only.
                    if (!selectedPrescriptions.Any())
                    {
                        MessageBox.Show("Please select at least one prescription to print. ", "Print Failed");
                        return;
                    }

                    if (IncludeCropPlantingSummaryReport)
                    {
                        var report = await GenerateVariableRateRxSummaryReport(
                            selectedPrescriptions,
                            showActuals,
                            showAnnualActuals,
                            soilTestFormat,
                            ReportDate);

                        _reportsLauncher.PrintAndLaunchPDF(report);
                    }
                    else
                    {
                        var report01 = new VariableRateRxReportXML();

                        await _variableRateRxReportXmlLoader.LoadReport(
                            report01,
                            _farm,
                            _clientDeviceUser.Contact,
                            selectedPrescriptions,
                            showActuals,
                            showAnnualActuals,
                            soilTestFormat,
                            ReportDate);

                        _reportsLauncher.PrintAndLaunchPDF(report01);
                    }
                }
            }
            finally
            {
                IsPrinting = false;
            }
        }

        /// <summary>
        /// Builds an unsaved summary report header for the farm plus one summary field object per
        /// distinct field, then hands everything to the summary loader, which returns the finished
        /// report.
        /// </summary>
        private async Task<VariableRateRxSummaryReportXML> GenerateVariableRateRxSummaryReport(
            List<IVariableRatePrescription> selectedPrescriptions,
            bool showActuals,
            bool showAnnualActuals,
            ISoilTestReportFormat soilTestReportFormat,
            string reportDate)
        {
            // If ReportDate cannot be parsed back into a date, the summary uses the current date
            // and time instead.
            var vrsr = new VariableRateSummaryReport(_clientDeviceUser.dbinfo)
            {
                FarmID = _farm.FarmID,
                ReportDate = DateTime.TryParse(reportDate, out var date) ? date : DateTime.Now
            };

            // Keyed by field id so several prescriptions on the same field share one summary
            // field; for example, prescriptions on fields A, A and B give two entries.
            var uniqueFields = new Dictionary<Guid, IVariableRateSummaryReportField>();

            foreach (var rx in selectedPrescriptions)
            {
                if (!uniqueFields.TryGetValue(rx.FieldID, out var field))
                {
                    var vrsrField = new VariableRateSummaryReportField(_clientDeviceUser.dbinfo)
                    {
                        FieldID = rx.FieldID
                    };

                    uniqueFields.Add(rx.FieldID, vrsrField);
                }
            }

            return await _variableRateRxSummaryReportXmlLoader.LoadReport(
                _farm,
                _clientDeviceUser.Contact,
                selectedPrescriptions,
                vrsr,
                uniqueFields.Values.ToList(),
                soilTestReportFormat,
                reportDate,
                showActuals,
                showAnnualActuals);
        }

        /// <summary>
        /// Setting SelectAll pushes the value onto every flat row and every group. The _updating
        /// flag stops the checkbox callbacks raised during that loop from recomputing SelectAll
        /// part way through.
        /// </summary>
        private bool _selectAll = false;
        public bool SelectAll
        {
            get { return _selectAll; }
            set
            {
                // Ignores a value equal to the current one and any set that arrives while a bulk
                // update is already running.
                if (_selectAll != value && !_updating)
                {
                    _selectAll = value;
                    RaisePropertyChanged(nameof(SelectAll));

                    _updating = true;

                    foreach (var prescription in Prescriptions)
                    {
                        prescription.IsChecked = _selectAll;
                    }

                    foreach(var prescriptionGroup in PrescriptionGroups)
                    {
                        prescriptionGroup.IsChecked = _selectAll;
                    }

                    _updating = false;
                }
            }
        }

        /// <summary>
        /// Shared by SelectAll and the checkbox handler; true only while SelectAll is writing to
        /// the rows and groups.
        /// </summary>
        private bool _updating = false;
        private void Prescription_CheckBoxValueChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                // SelectAll becomes true only when every flat row and every group is checked; with
                // both lists empty, All returns true, so SelectAll reads as checked.
                _selectAll = Prescriptions.All(x => x.IsChecked) && PrescriptionGroups.All(x => x.IsChecked);
                RaisePropertyChanged(nameof(SelectAll));
            }
        }

        /// <summary>
        /// Only checked rows in the flat list are moved; rows inside groups are not considered by
        /// either move command.
        /// </summary>
        public ICommand MovePrescriptionsUpCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var prescriptionsToMove = new List<VariableRateMapReportPrescription>();
                    var selectedPrescriptions = Prescriptions.Where(t => t.IsChecked == true).ToList();
                    if (selectedPrescriptions.Count > 0)
                    {
                        foreach (var selectedPrescription in selectedPrescriptions)
                        {
                            var variableRateMapReportPrescription = selectedPrescription.VRMapReportPrescription;
                            prescriptionsToMove.Add(variableRateMapReportPrescription);
                        }
                    }

                    foreach (var variableRateMapReportPrescription in prescriptionsToMove)
                    {
                        // Each record is reloaded before it is moved so it carries the values
                        // stored after the previous move in this loop.
                        variableRateMapReportPrescription.Reload();
                        var reportResult = VariableRateMapReport_Manager.MoveUp(_variableRateMapReport, variableRateMapReportPrescription);
                        if (reportResult == null)
                        {
                            // A null result from the manager stops the loop, so remaining selected
                            // rows are left where they are.
                            break;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Mirrors MovePrescriptionsUpCommand but walks the selection in reverse before calling
        /// MoveDown.
        /// </summary>
        public ICommand MovePrescriptionsDownCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var prescriptionsToMove = new List<VariableRateMapReportPrescription>();
                    var selectedPrescriptions = Prescriptions.Where(t => t.IsChecked == true).ToList();
                    if (selectedPrescriptions.Count > 0)
                    {
                        foreach (var selectedPrescription in selectedPrescriptions)
                        {
                            var variableRateMapReportPrescription = selectedPrescription.VRMapReportPrescription;
                            
                            prescriptionsToMove.Add(variableRateMapReportPrescription);
                        }
                    }
                    
                    prescriptionsToMove.Reverse(); //reverse the list so that it is  going from bottom to top

                    foreach (var variableRateMapReportPrescription in prescriptionsToMove)
                    {
                        variableRateMapReportPrescription.Reload();
                        var reportResult = VariableRateMapReport_Manager.MoveDown(_variableRateMapReport, variableRateMapReportPrescription);
                        if (reportResult == null)
                        {
                            break;
                        }

                    }
                });
            }
        }

        /// <summary>
        /// Weak event handlers let the notification source hold these subscriptions without keeping
        /// this view model alive; the SubscribedToEvents guard stops the handlers from being added
        /// twice.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                System.Windows.WeakEventManager<CREventSource, VariableRateMapReport_EventArgs>.AddHandler(App.crNotificationSource, "VariableRateMapReport_Event", On_VariableRateMapReport_Event);
                System.Windows.WeakEventManager<CREventSource, VariableRateMapReportPrescription_EventArgs>.AddHandler(App.crNotificationSource, "VariableRateMapReportPrescription_Event", On_VariableRateMapReportPrescription_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the same two handlers only when the SubscribedToEvents flag shows they are
        /// attached.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                System.Windows.WeakEventManager<CREventSource, VariableRateMapReport_EventArgs>.RemoveHandler(App.crNotificationSource, "VariableRateMapReport_Event", On_VariableRateMapReport_Event);
                System.Windows.WeakEventManager<CREventSource, VariableRateMapReportPrescription_EventArgs>.RemoveHandler(App.crNotificationSource, "VariableRateMapReportPrescription_Event", On_VariableRateMapReportPrescription_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Reacts only to update events for this report that came from a different screen,
        /// reloading the entity and refreshing the header values.
        /// </summary>
        private void On_VariableRateMapReport_Event(object sender, VariableRateMapReport_EventArgs e)
        {
            if (e.VariableRateMapReportID == VariableRateMapReportID)
            {
                if (e.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // Saves made by this instance carry its SourceScreen, so skipping them avoids
                    // reloading the data this instance has just written.
                    if (e.SourceScreen != base.SourceScreen)
                    {
                        _variableRateMapReport.Reload();
                        GetVRMRData();
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the flat Prescriptions list in step with record changes for this report; grouped
        /// rows are not touched by these handlers.
        /// </summary>
        private void On_VariableRateMapReportPrescription_Event(object sender, VariableRateMapReportPrescription_EventArgs e)
        {
            if (e.VariableRateMapReportID == _variableRateMapReport.VariableRateMapReportID)
            {
                if (e.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // A destroyed record's row is removed from the flat list by matching id.
                    ViewModelBase_Manager.RemoveMatchingItems(Prescriptions, e.VariableRateMapReportPrescriptionID);
                }
                else if (e.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // After refreshing the matching row, the list is sorted again, since an update
                    // can change the row's position.
                    ViewModelBase_Manager.RefreshMatchingItems(Prescriptions, e.VariableRateMapReportPrescriptionID);
                    BindingListHelper.Sort(Prescriptions);
                }
                else if (e.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // A new record is loaded by id and wrapped in a fresh row view model set up
                    // the same way as in LoadPrescriptionDataList, except that it always goes to
                    // the flat list.
                    var variableRateMapReportPrescription = new VariableRateMapReportPrescription(_farm.DBInfo, e.VariableRateMapReportPrescriptionID);
                    var vm = _serviceProvider.GetRequiredService<VariableRateMapReport_PrescriptionRow_ViewModel>();
                    vm.SetPrescriptionDetailReport(_variableRateMapReport, _clientDeviceUser, _farm, variableRateMapReportPrescription, RxExportEnabled, _serviceProvider);
                    vm.TabbedView = TabbedView;
                    vm.CheckBoxValueChanged += Prescription_CheckBoxValueChanged;
                    Prescriptions.Add(vm);
                    BindingListHelper.Sort(Prescriptions);
                    // Validation runs after the row is added and sorted, so it sees the row in its
                    // final position.
                    vm.ValidatePrescriptionsRows();
                }
            }
        }

        /// <summary>
        /// Creates and saves an empty group record for this report first, so it has a stored id
        /// before its view model is added to the list.
        /// </summary>
        public ICommand NewRxGroupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var renameGroup = new VariableRateMapReportPrescriptionGroup(_clientDeviceUser.dbinfo)
                    {
                        VariableRateMapReportID = VariableRateMapReportID
                    };

                    renameGroup.Save();

                    var group = new VariableRateMapReport_PrescriptionGroup_ViewModel(renameGroup, Prescription_CheckBoxValueChanged, (rxId, gId) => UngroupPrescription(rxId, gId), (gId) => DeleteGroup(gId), VREnabled);
                    PrescriptionGroups.Add(group);
                });   
            }
        }

        /// <summary>
        /// Each toggle reloads the soil test formats from the repository and then opens or closes
        /// the print options flyout.
        /// </summary>
        public ICommand PrintOptionsToggleCommand
        {
            get {
                return new DelegateCommand(() =>
                {
                    // The override's id is captured before the list is cleared, because the
                    // refilled list holds the objects that were just returned by the repository.
                    var previousOverrideId = SoilTestReportFormatOverride?.SoilTestReportFormatID;

                    SoilTestReportFormats.Clear();
                    SoilTestReportFormats.AddRange(_soilTestReportFormatsRepository.GetSoilTestFormats(_clientDeviceUser.Contact));
                    base.RaisePropertyChanged(nameof(SoilTestReportFormats));

                    if (previousOverrideId.HasValue)
                    {
                        // The override is matched by SoilTestReportFormatID; if that id is no
                        // longer returned, the override becomes null and the company default
                        // applies.
                        SoilTestReportFormatOverride = SoilTestReportFormats.FirstOrDefault(x => x.SoilTestReportFormatID == previousOverrideId);
                    }

                    PrintOptionsFlyoutOpen = !PrintOptionsFlyoutOpen;
                });
            }
        }

        /// <summary>
        /// Moves every checked flat row into the given group: the stored group id is saved, the
        /// prescription takes the group's file name, and the row view models move from the flat
        /// list to the group's list.
        /// </summary>
        public RelayCommand<VariableRateMapReport_PrescriptionGroup_ViewModel> AddSelectedRxToGroup
        {
            get
            {
                return new RelayCommand<VariableRateMapReport_PrescriptionGroup_ViewModel>(vm =>
                {
                    var selectedPrescriptions = Prescriptions.Where(t => t.IsChecked == true).ToList();

                    foreach (var prescription in selectedPrescriptions)
                    {
                        // Refreshed before editing so the group id is written onto current values.
                        prescription.RefreshReportPrescription();
                        prescription.VRMapReportPrescription.VariableRateMapReportPrescriptionGroupID = vm.VariableRateMapReportPrescriptionGroupId;
                        // Saved with Guid.Empty as the source screen rather than this instance's
                        // SourceScreen.
                        prescription.VRMapReportPrescription.Save(Guid.Empty);
                        // Each moved row is unchecked and marked grouped before the lists change.
                        prescription.IsChecked = false;
                        prescription.IsGrouped = true;
                        prescription.Prescription.PrescriptionFileName = vm.FileName;
                        prescription.Prescription.Save();
                    }

                    vm.Prescriptions.AddRange(selectedPrescriptions);
                    Prescriptions.Remove(selectedPrescriptions);
                    // The RelayCommand delegate returns a Task, and this body is synchronous, so
                    // it returns an already completed one.
                    return Task.CompletedTask;
                });
            }
        }

        /// <summary>
        /// Called back by a group view model. It clears the row's stored group id, saves it and
        /// moves the row from the group's list back to the flat list; an unknown group id does
        /// nothing.
        /// </summary>
        private void UngroupPrescription(Guid variableRateMapReportPrescriptionId, Guid variableRateMapReportPrescriptionGroupId)
        {
            var prescriptionGroup = PrescriptionGroups.FirstOrDefault(x => x.VariableRateMapReportPrescriptionGroupId == variableRateMapReportPrescriptionGroupId);
            // ToList takes a copy first, so removing rows from the group's list inside ForEach
            // does not change the collection being enumerated.
            prescriptionGroup?.Prescriptions?.Where(prescription => prescription.VRMapReportPrecriptionID == variableRateMapReportPrescriptionId).ToList().ForEach(prescription =>
            {
                prescription.VRMapReportPrescription.VariableRateMapReportPrescriptionGroupID = Guid.Empty;
                prescription.VRMapReportPrescription.Save(Guid.Empty);
                prescription.IsGrouped = false;

                prescriptionGroup.Prescriptions.Remove(prescription);
                Prescriptions.Add(prescription);
            });
        }

        /// <summary>
        /// Called back by a group view model. It changes only the in-memory lists: the group
        /// disappears from PrescriptionGroups and its rows return to the flat list marked as
        /// ungrouped.
        /// </summary>
        public void DeleteGroup(Guid variableRateMapReportPrescriptionGroupId)
        {
            var prescriptionGroup = PrescriptionGroups.FirstOrDefault(x => x.VariableRateMapReportPrescriptionGroupId == variableRateMapReportPrescriptionGroupId);
            
            if(prescriptionGroup == null) { return; }

            PrescriptionGroups.Remove(prescriptionGroup);

            prescriptionGroup?.Prescriptions.ToList().ForEach(x => x.IsGrouped = false);
            Prescriptions.AddRange(prescriptionGroup.Prescriptions);
        }

        /// <summary>
        /// Checks that something is selected before handing off to OpenExportWizard, which repeats
        /// the same check.
        /// </summary>
        public ICommand OpenRxExportWizardCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var selectedPrescriptions = SelectedPrescriptions();
                    var selectedGroups = SelectedPrescriptionGroups();

                    if (selectedPrescriptions.Count == 0 && selectedGroups.Count == 0)
                    {
                        ShowMessage("Please select at least one prescription or prescription group to export.", "No Prescriptions Selected");
                        return;
                    }

                    OpenExportWizard();
                });
            }
        }

        /// <summary>
        /// Steps run in order: selection check, validation of every selected row, preparation that
        /// refreshes and saves group file names, the legend check and DTO building, and finally
        /// opening the wizard and subscribing to its events.
        /// </summary>
        private async void OpenExportWizard()
        {
            if (_rxExportWizardViewModel == null)
            {
                return;
            }

            var selectedPrescriptions = SelectedPrescriptions();
            var selectedGroups = SelectedPrescriptionGroups();

            if (selectedPrescriptions.Count == 0 && selectedGroups.Count == 0)
            {
                ShowMessage("Please select at least one prescription to export.", "No Prescriptions Selected");
                return;
            }

            // Any validation failure stops here after the combined message is shown, before
            // anything is saved.
            if (!ValidateExportInputs(selectedPrescriptions, selectedGroups))
            {
                return;
            }

            // This runs before the DTOs are built, so group file names are saved even if a later
            // step aborts the export.
            PreparePrescriptionsForExport(selectedPrescriptions, selectedGroups);

            try
            {
                List<Prescription_Dto> prescriptionDtos = new List<Prescription_Dto>();

                foreach (var vrmrRow in selectedPrescriptions)
                {
                    try
                    {
                        // Validate it's the right prescription type
                        var rxData = vrmrRow.Prescription.ToData();
                        // Only version 1 prescription data is checked; it must use a legend named
                        // Standard 10 Zone with exactly 10 zones, and any other data type skips
                        // this check.
                        if (rxData is VariableRatePrescription_Data_V1 v1)
                        {
                            var legend = VariableRateLegend_Data_V1.Load(v1.LegendColors);
                            if (legend.LegendName != "Standard 10 Zone" || legend.NumberOfZones != 10)
                            {
                                throw new ArgumentException("Only 'Standard 10 Zone' prescriptions are supported for export.");
                            }
                        }

                        var prescriptionDto = await vrmrRow.ToDtoAsync(_farm, _clientDeviceUser);
                        prescriptionDtos.Add(prescriptionDto);
                    }
                    catch (Exception ex)
                    {
                        // The first failing row shows its field name with the error and ends the
                        // whole export, so no wizard opens.
                        ShowMessage($"Error processing prescription for field '{vrmrRow.FieldName}':\n\n{ex.Message}", "Export Error");
                        return;
                    }
                }

                List<PrescriptionGroup_Dto> prescriptionGroupDtos = new List<PrescriptionGroup_Dto>();
                foreach (var vrmrGroup in selectedGroups)
                {
                    try
                    {
                        // Every row in a group is checked against the same legend rule before the
                        // group itself is converted.
                        foreach (var rx in vrmrGroup.Prescriptions)
                        {
                            var rxData = rx.Prescription.ToData();
                            if (rxData is VariableRatePrescription_Data_V1 v1)
                            {
                                var legend = VariableRateLegend_Data_V1.Load(v1.LegendColors);
                                if (legend.LegendName != "Standard 10 Zone" || legend.NumberOfZones != 10)
                                {
                                    throw new ArgumentException("Only 'Standard 10 Zone' prescriptions are supported for export.");
                                }
                            }
                        }

                        var prescriptionGroupDto = await vrmrGroup.ToDtoAsync(_farm, _clientDeviceUser);
                        prescriptionGroupDtos.Add(prescriptionGroupDto);
                    }
                    catch (Exception ex)
                    {
                        var fieldNames = string.Join(", ", vrmrGroup.Prescriptions.Select(p => p.FieldName));
                        // The message lists all field names in the failing group, because the
                        // failure could come from any of its rows.
                        ShowMessage($"Error processing prescription group '{vrmrGroup.FileName}' containing fields: {fieldNames}\n\n{ex.Message}", "Export Error");
                        return;
                    }
                }
                // The wizard receives the single rows and the groups as separate lists; its
                // handlers are attached only after all conversions have succeeded.
                _rxExportWizardViewModel.OpenExporter(prescriptionDtos, prescriptionGroupDtos);
                _rxExportWizardViewModel.WizardClosed += OnWizardClosed;
                _rxExportWizardViewModel.PageChanged += OnWizardPageChanged;
                _rxExportWizardViewModel.OnSuccessfulExport += OnSuccessfulExport;
                RxExportWizardOpen = true;
            }
            catch (Exception ex)
            {
                ShowMessage($"Unexpected error during export preparation:\n\n{ex.Message}", "Export Error");
            }
        }

        /// <summary>
        /// Detaching the three handlers here keeps the next OpenExportWizard call from subscribing
        /// them a second time.
        /// </summary>
        private void OnWizardClosed()
        {
            RxExportWizardOpen = false;
            ExportStatus = ExportStatusValues.None;

            if (_rxExportWizardViewModel != null)
            {
                _rxExportWizardViewModel.WizardClosed -= OnWizardClosed;
                _rxExportWizardViewModel.PageChanged -= OnWizardPageChanged;
                _rxExportWizardViewModel.OnSuccessfulExport -= OnSuccessfulExport;
            }
        }

        /// <summary>
        /// Any page other than the form counts as exporting; returning to the form resets the
        /// status to none.
        /// </summary>
        private void OnWizardPageChanged(object sender, RxExportWizard_ViewModel.PageChangedEventArgs e)
        {
            if (e.NewPage != RxExportWizardPages.Form)
            {
                ExportStatus = ExportStatusValues.Exporting;
            }
            else
            {
                ExportStatus = ExportStatusValues.None;
            }
        }

        /// <summary>
        /// After a successful export, the short farm and field names entered in the wizard are
        /// saved back.
        /// </summary>
        private void OnSuccessfulExport()
        {
            SaveShortNamesFromWizard();
        }

        public delegate void ExportStatusChangedHandler(object sender, EventArgs e);

        public event ExportStatusChangedHandler ExportStatusChanged;

        /// <summary>
        /// Each real change raises ExportStatusChanged and a change notification for ExportStarted,
        /// since that property is computed from this value.
        /// </summary>
        private ExportStatusValues _exportStatus;
        public ExportStatusValues ExportStatus
        {
            get { return _exportStatus; }
            set
            {
                if (SetProperty(ref _exportStatus, value))
                {
                    ExportStatusChanged?.Invoke(this, EventArgs.Empty);
                    RaisePropertyChanged(nameof(ExportStarted));
                }
            }
        }

        /// <summary>
        /// True only between start and finish: for example Exporting gives true, while None and
        /// Exported give false.
        /// </summary>
        public bool ExportStarted
        {
            get
            {
                return ExportStatus != ExportStatusValues.None && !(ExportStatus == ExportStatusValues.Exported);
            }
        }

        /// <summary>
        /// Collects every problem across the single rows and the rows inside groups into one
        /// message instead of stopping at the first one; for example, a row with errors that is
        /// also unsynced adds both lines.
        /// </summary>
        private bool ValidateExportInputs(List<VariableRateMapReport_PrescriptionRow_ViewModel> selectedPrescriptions, List<VariableRateMapReport_PrescriptionGroup_ViewModel> selectedGroups)
        {
            bool isValid = true;
            StringBuilder errorMessageBuilder = new StringBuilder();

            foreach (var vrmrRow in selectedPrescriptions)
            {
                if (vrmrRow.HasErrors)
                {
                    isValid = false;
                    errorMessageBuilder.AppendLine($"{vrmrRow.FieldName} has errors");
                    // The row's own error text is appended without a trailing line break, so the
                    // next entry follows directly after it.
                    errorMessageBuilder.Append(vrmrRow.ErrorMessage);
                }
                if (!vrmrRow.IsFiledSynced)
                {
                    isValid = false;
                    errorMessageBuilder.AppendLine($"{vrmrRow.FieldName} has not been file synced");
                }
                if (!vrmrRow.HasBeenSwatMapped)
                {
                    isValid = false;
                    errorMessageBuilder.AppendLine($"{vrmrRow.FieldName} has not been SWAT Mapped");
                }
            }

            foreach (var vrmrGroup in selectedGroups)
            {
                foreach(var vrmrRow in vrmrGroup.Prescriptions)
                {
                    if (vrmrRow.HasErrors)
                    {
                        isValid = false;
                        errorMessageBuilder.AppendLine($"{vrmrRow.FieldName} has errors");
                        errorMessageBuilder.Append(vrmrRow.ErrorMessage);
                    }
                    if (!vrmrRow.IsFiledSynced)
                    {
                        isValid = false;
                        errorMessageBuilder.AppendLine($"{vrmrRow.FieldName} has not been file synced");
                    }
                    if (!vrmrRow.HasBeenSwatMapped)
                    {
                        isValid = false;
                        errorMessageBuilder.AppendLine($"{vrmrRow.FieldName} has not been SWAT Mapped");
                    }
                }
            }

            // Shows the combined message only when at least one check failed, and then reports
            // failure to the caller.
            if (!isValid)
            {
                ShowMessage(errorMessageBuilder.ToString(), "Export Failed");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Single rows are only refreshed; rows in groups are also given their group's file name
        /// and saved, so the exported prescriptions carry that name.
        /// </summary>
        private void PreparePrescriptionsForExport(List<VariableRateMapReport_PrescriptionRow_ViewModel> prescriptions, List<VariableRateMapReport_PrescriptionGroup_ViewModel> prescriptionGroups)
        {
            foreach (var vrmrRow in prescriptions)
            {
                vrmrRow.RefreshReportPrescription();
            }

            foreach (var vrmrGroup in prescriptionGroups)
            {
                foreach (var vrmrRow in vrmrGroup.Prescriptions)
                {
                    vrmrRow.RefreshReportPrescription();
                    vrmrRow.Prescription.PrescriptionFileName = vrmrGroup.FileName;
                    vrmrRow.Prescription.Save();
                }
            }
        }

        /// <summary>
        /// Shared Windows Forms message box with a single OK button, used by the export paths.
        /// </summary>
        private void ShowMessage(string message, string title)
        {
            MessageBox.Show(message, title, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Writes back the short names returned by the wizard; any exception is shown in a message
        /// and not rethrown.
        /// </summary>
        private void SaveShortNamesFromWizard()
        {
            if (_rxExportWizardViewModel == null)
            {
                return;
            }

            try
            {
                var shortNameUpdates = _rxExportWizardViewModel.GetShortNameUpdates();

                // A blank or whitespace farm short name leaves the farm unchanged and unsaved.
                if (!string.IsNullOrWhiteSpace(shortNameUpdates.FarmShortName))
                {
                    _farm.ShortFarmName = shortNameUpdates.FarmShortName;
                    _farm.Save();
                }

                foreach (var fieldUpdate in shortNameUpdates.FieldUpdates)
                {
                    // Each field is loaded fresh by id before its short name is set, rather than
                    // saving the field object the wizard holds.
                    var fieldToUpdate = new Field(_clientDeviceUser.dbinfo, fieldUpdate.Field.FieldID);
                    fieldToUpdate.ShortFieldName = fieldUpdate.ShortFieldName;
                    fieldToUpdate.Save();
                }
            }
            catch (Exception ex)
            {
                ShowMessage($"An error occurred while saving short names: {ex.Message}", "Save Error");
            }
        }

        /// <summary>
        /// Passes only the flat Prescriptions rows to RefreshTabbedViews, then lets the base class
        /// refresh the rest.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            this.RefreshTabbedViews(Prescriptions);
            base.RefreshChildTabbedViews();
        }

        /// <summary>
        /// Detaches the checkbox handler from the flat rows and from every group before the base
        /// class disposes.
        /// </summary>
        public override void Dispose()
        {
            foreach (VariableRateMapReport_PrescriptionRow_ViewModel i in Prescriptions)
            {
                i.CheckBoxValueChanged -= Prescription_CheckBoxValueChanged;
            }

            foreach (VariableRateMapReport_PrescriptionGroup_ViewModel p in PrescriptionGroups)
            {
                p.CheckBoxValueChanged -= Prescription_CheckBoxValueChanged;
            }

            base.Dispose();
        }
    }
}

/*
 * Backs the 4R stewardship report screen for one farm. Load fetches the farm's crop plantings and
 * their nitrogen and phosphate qualification rows from the server, merges them into one record per
 * planting and fills the year list. Choosing a year filters those plantings and pushes them to the
 * field and crop summary view models. It also fetches the saved report settings, and their
 * crop-group flag reruns the fetch. The full list and the year's filtered list are kept as state,
 * and printing builds a report from the filtered list, the crop summary's chart images and freshly
 * fetched report comments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.StewardshipReport.StewardshipReportEditor;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.StewardshipReport;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.StewardshipReport
{
    [SRDITransient]
    public class StewardshipReport_ViewModel : ViewModelBase
    {
        FieldSummaryReport_ViewModel _fieldSummaryReportViewModel;
        private readonly ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Every planting of the farm across all years, one record per planting id, sorted by field
        /// name; it stays null until the first refresh completes.
        /// </summary>
        private List<StewardshipCropPlanting> StewardshipCropPlantingsForFarm { get; set; }
        private readonly StewardshipReportManagement_TabNavigator _stewardshipReportManagementTabNavigator;
        private readonly ILogger<StewardshipReport_ViewModel> _logger;
        private readonly ReportsLauncher _reportsLauncher;
        private readonly StewardshipReport_Loader _stewardshipReportLoader;
        private IFarm _farm;
        /// <summary>
        /// Plantings of SelectedYear kept by LoadCropPlantingsForSelectedYear; printing reads this
        /// list, so a print uses whatever year was last filtered.
        /// </summary>
        private List<StewardshipCropPlanting> _cropPlantingsForSelectedYear;
        private MELLAREXServerConnection _serverConnection;
        private bool _useCropGroup;
        public bool UseCropGroup
        {
            get => _useCropGroup;
            // Any assignment, even of the same value, reruns the full server refresh through the
            // command, and this setter raises no change notification.
            set
            {
                _useCropGroup = value;
                RefreshCropPlantingsAndQualificationsCommand.Execute(null);
            }
        }

        public FieldSummaryReport_ViewModel FieldSummaryViewModel
        {
            get => _fieldSummaryReportViewModel;
            set
            {
                _fieldSummaryReportViewModel = value;
                RaisePropertyChanged();
            }
        }

        private CropSummaryReport_ViewModel _cropSummaryReportViewModel;

        public CropSummaryReport_ViewModel CropSummaryViewModel
        {
            get => _cropSummaryReportViewModel;
            set
            {
                _cropSummaryReportViewModel = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<int> _cropPlantingYears { get; set; }
        public ObservableCollection<int> CropPlantingYears
        {
            get => _cropPlantingYears;
            set
            {
                _cropPlantingYears = value;
                RaisePropertyChanged();
            }
        }

        private int _selectedYear;
        public int SelectedYear
        {
            get => _selectedYear;
            // The settings command runs before the filtering, so the filtering uses the
            // UseCropGroup held at that moment; once GetReportSettings assigns UseCropGroup, a
            // refresh filters the year again. Zero means no year chosen yet.
            set
            {
                _selectedYear = value;
                GetReportSettingsCommand.Execute(null);
                LoadCropPlantingsForSelectedYear();
                RaisePropertyChanged();
            }
        }

        public override Type WPFViewType()
        {
            return typeof(StewardshipReport_View);
        }


        public StewardshipReport_ViewModel(FieldSummaryReport_ViewModel fieldSummaryReportViewModel, CropSummaryReport_ViewModel cropSummaryReportViewModel, IClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, StewardshipReportManagement_TabNavigator stewardshipReportManagementTabNavigator, ILogger<StewardshipReport_ViewModel> logger, ReportsLauncher reportsLauncher, StewardshipReport_Loader stewardshipReportLoader)
        {
            _fieldSummaryReportViewModel = fieldSummaryReportViewModel;
            _cropSummaryReportViewModel = cropSummaryReportViewModel;
            // The cast requires the injected user to be a ClientDeviceUser; any other
            // IClientDeviceUser implementation throws InvalidCastException here.
            _clientDeviceUser = (ClientDeviceUser)clientDeviceUser;
            _serverConnection = serverConnection;
            _stewardshipReportManagementTabNavigator = stewardshipReportManagementTabNavigator;
            _logger = logger;
            _reportsLauncher = reportsLauncher;
            _stewardshipReportLoader = stewardshipReportLoader;
        }

        public void Load(IFarm farm)
        {
            // Every command reads _farm, so Load must run before any of them is used.
            _farm = farm;
            HeaderText = "4R Stewardship Report - " + farm.FarmName;
            // The server work runs off the calling thread, and any exception inside, including a
            // failed fetch, is swallowed without logging, leaving the lists as they were.
            Task.Run(async () =>
            {
                try
                {
                    // Both summaries get the farm before the refresh below sends them their first
                    // Update.
                    _fieldSummaryReportViewModel.Initalize(farm);
                    _cropSummaryReportViewModel.Initalize(farm);
                    await RefreshCropPlantingsAndQualifications();
                    await Task.Delay(100);
                    // The year list is rebuilt again and the settings are requested through
                    // RunOnUIThread, so replacing the bound collection and starting the settings
                    // command happen on the UI thread rather than on the background task.
                    RunOnUIThread(() =>
                    {
                        LoadCropPlantingYears();
                        GetReportSettingsCommand.Execute(null);
                    });
                }
                catch (Exception)
                {
                }
            });
        }

        private void LoadCropPlantingYears()
        {
            List<int> cropPlantingYears = new List<int>();
            // This must run after a refresh has set the plantings list, since Any on a null list
            // throws; with no plantings it returns early and leaves CropPlantingYears and
            // SelectedYear untouched.
            if (!StewardshipCropPlantingsForFarm.Any())
            {
                return;
            }
            // Collects distinct years, then sorts them newest first: CropYear values 3, 5, 3 give
            // the list 5, 3.
            foreach (var stewardshipCropPlanting in StewardshipCropPlantingsForFarm)
            {
                int cropYear = stewardshipCropPlanting.CropYear;
                if (!cropPlantingYears.Contains(cropYear))
                {
                    cropPlantingYears.Add(cropYear);
                }
            }
            cropPlantingYears = cropPlantingYears.OrderByDescending(x => x).ToList();
            CropPlantingYears = new ObservableCollection<int>(cropPlantingYears);
            // Only the first load picks a year, the newest one, and its setter then fetches
            // settings and filters plantings; later refreshes keep the current choice even if that
            // year no longer has plantings.
            if (SelectedYear == 0)
            {
                SelectedYear = CropPlantingYears.Max();
            }
        }

        /// <summary>
        /// Keeps plantings of the selected year that qualify for at least one of nitrogen or
        /// phosphate; ones None (not applicable) for both are left out of both summaries.
        /// </summary>
        private void LoadCropPlantingsForSelectedYear()
        {
            _cropPlantingsForSelectedYear = StewardshipCropPlantingsForFarm.Where(x => x.CropYear == SelectedYear)
                .Where(x => x.NitrogenQualification != StewardshipQualification.None ||
                            x.PhosphateQualification != StewardshipQualification.None).ToList();
            // Both summaries receive the same filtered list and the current UseCropGroup, so they
            // show the same plantings.
            _fieldSummaryReportViewModel.Update(_cropPlantingsForSelectedYear, UseCropGroup);
            _fieldSummaryReportViewModel.SelectedYear = SelectedYear;
            _cropSummaryReportViewModel.Update(_cropPlantingsForSelectedYear, UseCropGroup);
            _cropSummaryReportViewModel.SelectedYear = SelectedYear;
        }

        private async Task RefreshCropPlantingsAndQualifications()
        {
            // Fetches every planting-qualification row of the farm in one request; a failure
            // propagates to the caller, which Load and the private command catch but ReloadCommand
            // does not.
            var request = await GetAllStewardshipManagementAndCropPlantingsRequest.GetStewardshipManagementAndCropPlantings(_serverConnection, _farm.FarmID);
            var combinedStewardshipCropPlantings = request.CropPlantingsAndQualifications;
            StewardshipCropPlantingsForFarm = GroupCropPlantings(combinedStewardshipCropPlantings);
            // Years are rebuilt before filtering so that on a first load the newest year is chosen
            // before its plantings are filtered.
            LoadCropPlantingYears();
            LoadCropPlantingsForSelectedYear();
        }

        private async Task GetReportSettings()
        {
            var request = await GetStewardshipManagementReportRequest.GetStewardshipManagementReport(_serverConnection, _farm.FarmID, SelectedYear);
            var reportInfo = request.ReportInfo;
            // Through the UseCropGroup setter, this assignment turns each year change into a
            // second full refresh.
            UseCropGroup = reportInfo.UseCropGroup;
        }

        private List<StewardshipCropPlanting> GroupCropPlantings(List<CombinedCropPlantingStewardshipQualificationsDto> combinedStewardshipCropPlantings)
        {
            List<StewardshipCropPlanting> groupedStewardshipCropPlantings = new List<StewardshipCropPlanting>();
            // One group per CropPlantingId; every field except the two qualifications is taken
            // from the group's first row only.
            foreach (var cropPlantingGroup in combinedStewardshipCropPlantings.GroupBy(x => x.CropPlantingId).ToList())
            {
                StewardshipCropPlanting stewardshipCropPlanting = new StewardshipCropPlanting()
                {
                    CropPlantingId = cropPlantingGroup.Key,
                    NitrogenQualification = cropPlantingGroup.First().Qualification,
                    PhosphateQualification = cropPlantingGroup.First().Qualification,
                    ContactId = cropPlantingGroup.First().ContactId,
                    Acres = cropPlantingGroup.First().Acres,
                    CropYear = cropPlantingGroup.First().CropYear,
                    FarmId = cropPlantingGroup.First().FarmID,
                    FieldId = cropPlantingGroup.First().FieldID,
                    FieldRegionId = cropPlantingGroup.First().FieldRegionID,
                    FieldName = cropPlantingGroup.First().FieldName,
                    DistinctCrops = cropPlantingGroup.First().DistinctCrops,
                    DistinctCropGroups = cropPlantingGroup.First().DistinctCropGroups,
                };

                // Later rows overwrite earlier ones, so a None (not applicable) row clears both
                // qualifications, but a nitrogen or phosphate row after it sets one back.
                foreach (var qualificationDto in cropPlantingGroup)
                {
                    switch (qualificationDto.ManagementType)
                    {
                        case StewardshipManagementType.Nitrogen:
                            stewardshipCropPlanting.NitrogenQualification = qualificationDto.Qualification;
                            break;
                        case StewardshipManagementType.Phosphate:
                            stewardshipCropPlanting.PhosphateQualification = qualificationDto.Qualification;
                            break;
                        case StewardshipManagementType.None:
                            stewardshipCropPlanting.NitrogenQualification = StewardshipQualification.None;
                            stewardshipCropPlanting.PhosphateQualification = StewardshipQualification.None;
                            break;
                    }
                }
                groupedStewardshipCropPlantings.Add(stewardshipCropPlanting);
            }
            // Sorting here by field name with OrderByAlphaNumeric fixes the order of every list
            // later filtered from this one.
            return groupedStewardshipCropPlantings.OrderByAlphaNumeric(x => x.FieldName).ToList();
        }

        public ICommand ReloadCommand
        {
            get
            {
                // Each read returns a new command, and unlike the private commands its refresh has
                // no catch, so a server failure is not logged here.
                return new DelegateCommand(async () =>
                {
                    await RefreshCropPlantingsAndQualifications();
                });
            }

        }

        public DelegateCommand OpenEditQualifications
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        // The editor gets the full multi-year planting list, not the filtered one,
                        // together with this view model, the selected year and the farm's acre
                        // unit and id.
                        _stewardshipReportManagementTabNavigator.DisplayStewardshipReportEditor(TabbedView, this, StewardshipCropPlantingsForFarm, SelectedYear, _farm.AcresUnit, _farm.FarmID);
                    }

                    catch (Exception e)
                    {
                        _logger.LogError($"Error at OpenEditQualifications: {e}");
                    }

                });
            }

        }

        DelegateCommand GetReportSettingsCommand
        {
            get
            {
                // Wrapping the async method lets the SelectedYear setter and Load start it and
                // have failures logged instead of thrown; a new instance is built on each read.
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        await GetReportSettings();
                    }
                    catch (Exception e)
                    {
                        _logger.LogError($"Error at GetReportSettingsCommand: {e}");
                    }
                });
            }
        }

        DelegateCommand RefreshCropPlantingsAndQualificationsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        await RefreshCropPlantingsAndQualifications();
                    }
                    catch (Exception e)
                    {
                        _logger.LogError($"Error at RefreshCropPlantingsAndQualificationsCommand: {e}");
                    }
                });
            }
        }

        #region Printing
        ICommand printReport;

        public ICommand PrintReport
        {
            get
            {
                // Built once on first read and reused, unlike the other commands here, which build
                // a new instance on every read.
                return printReport ?? (printReport = new DelegateCommand(PrintAction));
            }
        }

        private bool _isPrinting;

        public bool IsPrinting
        {
            get => _isPrinting;
            set
            {
                _isPrinting = value;
                RaisePropertyChanged(nameof(IsPrinting));
            }
        }

        private void PrintAction()
        {

            // The async lambda becomes an Action for the Task constructor, so the started task
            // counts as finished at the first await, while the try, catch and finally keep
            // covering the steps that follow.
            Task task = new Task(async () =>
            {
                try
                {

                    // Contact must be set on the device user; a null contact throws here, and the
                    // print is then only logged.
                    var clientDB = _clientDeviceUser.Contact;
                    var userName = clientDB.FirstName + " " + clientDB.LastName;

                    // Settings are fetched again, so the printed comments and grouping flag come
                    // from the server rather than from the UseCropGroup currently on screen.
                    var request = await GetStewardshipManagementReportRequest.GetStewardshipManagementReport(_serverConnection, _farm.FarmID, SelectedYear);
                    var reportInfo = request.ReportInfo;
                    var jobTitle = _clientDeviceUser.Contact.UserJobTitle;
                    
                    // IsPrinting turns on only after the settings arrive, and the finally turns it
                    // off after both success and failure.
                    IsPrinting = true;

                    // The plantings come from the last filtered year and the chart images from the
                    // crop summary's current paths, while comments and grouping come from the
                    // settings just fetched.
                    var report = _stewardshipReportLoader.LoadReport(
                        _cropPlantingsForSelectedYear,
                        _cropSummaryReportViewModel.NitrogenFarmChartImagePath,
                        _cropSummaryReportViewModel.PhosphateFarmChartImagePath,
                        _cropSummaryReportViewModel.NitrogenCropChartImagePath,
                        _cropSummaryReportViewModel.PhosphateCropChartImagePath,
                        _farm.FarmName,
                        SelectedYear,
                        userName,
                        jobTitle,
                        reportInfo.Comments,
                        reportInfo.UseCropGroup
                    );

                    _reportsLauncher.PrintAndLaunchPDF(report);
                }
                catch (Exception e)
                {
                    _logger.LogError($"Error at Stewardship Report PrintAction: {e}");
                }
                finally
                {
                    IsPrinting = false;
                }
            });

            task.Start();
        }

        #endregion
    }
}

/*
 * Drives the stewardship report editor tab for one farm. LoadEditorData receives the farm's crop
 * plantings, derives the distinct crop years, picks a year and filters the plantings to it.
 * Changing SelectedYear rebuilds one row view model per planting and fetches that year's report
 * comments and crop-group option from the server. Editing the comments or the option saves the
 * report back right away. The selected year and option are copied onto the parent
 * StewardshipReport_ViewModel, so LoadEditorData has to run before anything sets SelectedYear.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportEditor
{
    [SRDITransient]
    public class StewardshipReportEditor_ViewModel : ViewModelBase
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private ObservableCollection<StewardshipReportEditorRow_ViewModel> _cropPlantingEditorRowViewModels;
        private readonly ManagementPractices_TabNavigator _managementPracticesTabNavigator;
        private readonly ILogger<StewardshipReportEditor_ViewModel> _logger;
        private ObservableCollection<int> _cropPlantingYears = new ObservableCollection<int>();
        /// <summary>
        /// All of the farm's plantings as given to LoadEditorData; each year change filters this
        /// list.
        /// </summary>
        public List<StewardshipCropPlanting> StewardshipCropPlantings { get; set; }
        /// <summary>
        /// Plantings whose CropYear equals the selected year; PopulateRows builds its rows from
        /// this list.
        /// </summary>
        public List<StewardshipCropPlanting> CropPlantingsForSelectedYear { get; set; }
        public ObservableCollection<int> CropPlantingYears
        {
            get => _cropPlantingYears;
            set
            {
                _cropPlantingYears = value;
                RaisePropertyChanged();
            }
        }

        private string _farmAreaUnits;
        public string FarmAreaUnits
        {
            get => _farmAreaUnits;
            set
            {
                // Stored with its first character capitalized, so the getter can return something
                // other than the value assigned.
                _farmAreaUnits = String_Helper.CapitalizeFirstCharacter(value);
                RaisePropertyChanged();
            }
        }

        private string _stewardshipReportComments;
        public string StewardshipReportComments
        {
            get => _stewardshipReportComments;
            set
            {
                _stewardshipReportComments = value;
                RaisePropertyChanged();
                // Every change to the comments saves the whole report right away.
                UpdateReportDataCommand.Execute(null);
            }
        }

        private int _selectedYear;
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// The selected year
        /// </summary>
        public int SelectedYear
        {
            get => _selectedYear;
            set
            {
                // The parent view model and StewardshipCropPlantings are both dereferenced here,
                // so LoadEditorData must have stored them first.
                _stewardshipReportViewModel.SelectedYear = value;
                _selectedYear = value;
                // The filter has to run before PopulateRows, which reads
                // CropPlantingsForSelectedYear.
                LoadCropPlantingsForSelectedYear(StewardshipCropPlantings, value);
                // There is no equality check, so assigning the same year again rebuilds the rows
                // and fetches the report again.
                PopulateRows();
                RaisePropertyChanged();
                // The fetch completes later; GetReportInformation drops its result if the year has
                // changed by then.
                GetReportDataCommand.Execute(null);
            }
        }

        private bool _useCropGroup;
        public bool UseCropGroup
        {
            get => _useCropGroup;
            set
            {
                // Assigning the current value returns early, so writing back the same value does
                // not save the report.
                if (_useCropGroup == value) return;
                _stewardshipReportViewModel.UseCropGroup = value;
                _useCropGroup = value;
                RaisePropertyChanged();
                // Saves the report with the new option and the current comments.
                UpdateReportDataCommand.Execute(null);
            }
        }

        public ObservableCollection<StewardshipReportEditorRow_ViewModel> CropPlantingEditorRowViewModels
        {
            get => _cropPlantingEditorRowViewModels;
            set
            {
                _cropPlantingEditorRowViewModels = value;
                RaisePropertyChanged();
            }
        }

        public StewardshipReportEditor_ViewModel(ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection, 
            ManagementPractices_TabNavigator managementPracticesTabNavigator, 
            ILogger<StewardshipReportEditor_ViewModel> logger,
            IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _managementPracticesTabNavigator = managementPracticesTabNavigator;
            _logger = logger;
            HeaderText = "Stewardship Report Editor";
        }
        /// <summary>
        /// Returns the WPF control type that displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(StewardshipReportEditor_View);
        }


        /// <summary>
        /// Collects each distinct CropYear into CropPlantingYears. With no plantings it returns at
        /// once, leaving the previous year list and SelectedYear untouched.
        /// </summary>
        private void LoadCropPlantingYears()
        {
            var yearList = new List<int>();
            if (!StewardshipCropPlantings.Any())
            {
                return;
            }
            foreach (var stewardshipCropPlanting in StewardshipCropPlantings)
            {
                var year = stewardshipCropPlanting.CropYear;
                if (!yearList.Contains(year))
                {
                    yearList.Add(year);
                }
            }

            // Sorting descending puts the newest year first in the year list.
            yearList = yearList.OrderDescending().ToList();
            CropPlantingYears = new ObservableCollection<int>(yearList);
            //If this view is opened from a field and the selected year is not found, default to the most recent year
            if (SelectedYear == 0)
            {
                // SelectedYear is still 0 only before any year was chosen; the maximum is the
                // newest year, and assigning it runs the full setter, building rows and fetching
                // the report.
                SelectedYear = CropPlantingYears.Max();
            }
        }

        /// <summary>
        /// Builds one row per planting of the selected year. With none it returns without replacing
        /// the collection, so the rows of the previously shown year stay.
        /// </summary>
        private void PopulateRows()
        {
            if (!CropPlantingsForSelectedYear.Any())
            {
                return;
            }

            var rowVms = new List<StewardshipReportEditorRow_ViewModel>();
            var invariantCulture = CultureInfo.InvariantCulture;
            foreach (var cropPlanting in CropPlantingsForSelectedYear)
            {
                // A row is requested from the service provider for each planting;
                // GetRequiredService throws if the type is not registered.
                var editorRowVm = _serviceProvider.GetRequiredService<StewardshipReportEditorRow_ViewModel>();
                editorRowVm.Crop = cropPlanting.DistinctCrops;
                editorRowVm.Field = cropPlanting.FieldName;
                editorRowVm.Acres = cropPlanting.Acres.ToString(invariantCulture);
                // The id must be set before the switches below, because setting a flag to true
                // sends the qualification to the server under this id; filling a row this way
                // therefore also sends its loaded qualifications back to the server.
                editorRowVm.CropPlantingId = cropPlanting.CropPlantingId;
                switch (cropPlanting.NitrogenQualification)
                {
                    case StewardshipQualification.NotQualified:
                        editorRowVm.NitrogenNotQualified = true;
                        break;
                    case StewardshipQualification.Basic:
                        editorRowVm.NitrogenBasic = true;
                        break;
                    case StewardshipQualification.Intermediate:
                        editorRowVm.NitrogenIntermediate = true;
                        break;
                    case StewardshipQualification.Advanced:
                        editorRowVm.NitrogenAdvanced = true;
                        break;
                    case StewardshipQualification.None:
                        editorRowVm.NitrogenNone = true;
                        break;
                    // An unknown value throws out of PopulateRows and so out of the SelectedYear
                    // setter that called it.
                    default:
                        //this should not theoretically be hit
                        throw new ArgumentOutOfRangeException(nameof(cropPlanting.NitrogenQualification));
                }

                switch (cropPlanting.PhosphateQualification)
                {
                    case StewardshipQualification.NotQualified:
                        editorRowVm.PhosphateNotQualified = true;
                        break;
                    case StewardshipQualification.Basic:
                        editorRowVm.PhosphateBasic = true;
                        break;
                    case StewardshipQualification.Intermediate:
                        editorRowVm.PhosphateIntermediate = true;
                        break;
                    case StewardshipQualification.Advanced:
                        editorRowVm.PhosphateAdvanced = true;
                        break;
                    case StewardshipQualification.None:
                        editorRowVm.PhosphateNone = true;
                        break;
                    default:
                        //this should not theoretically be hit
                        throw new ArgumentOutOfRangeException(nameof(cropPlanting.PhosphateQualification));
                }
                rowVms.Add(editorRowVm);
            }
            // Replacing the whole collection raises one property change rather than one per row.
            CropPlantingEditorRowViewModels = new ObservableCollection<StewardshipReportEditorRow_ViewModel>(rowVms);
        }

        private void LoadCropPlantingsForSelectedYear(List<StewardshipCropPlanting> stewardshipCropPlantings, int year)
        {
            CropPlantingsForSelectedYear = stewardshipCropPlantings.Where(x => x.CropYear == year).ToList();
        }

        /// <summary>
        /// Stores the farm id, the parent view model and the plantings that the SelectedYear setter
        /// and the report requests read. SelectedYear may be set once by LoadCropPlantingYears and
        /// again for the given year, each starting a report fetch; only a reply matching the year
        /// still selected is applied.
        /// </summary>
        public void LoadEditorData(List<StewardshipCropPlanting> stewardshipCropPlantings,
            int selectedYear,
            string areaUnits, Guid farmId, StewardshipReport_ViewModel stewardshipReportViewModel)
        {
            _farmId = farmId;
            _stewardshipReportViewModel = stewardshipReportViewModel;
            FarmAreaUnits = areaUnits;
            StewardshipCropPlantings =  stewardshipCropPlantings;
            LoadCropPlantingYears();
            // The given year is only used when the plantings contain it; otherwise the default
            // chosen by LoadCropPlantingYears stays.
            if (CropPlantingYears.Contains(selectedYear))
            {
                SelectedYear = selectedYear;
            }
            // Refilters with whatever year ended up selected; when no year exists this is 0 and
            // the list comes out empty.
            LoadCropPlantingsForSelectedYear(stewardshipCropPlantings, SelectedYear);
            
            // Loading the report sets the comments and the crop-group option without saving.
            GetReportDataCommand.Execute(null);
        }

        /// <summary>
        /// Opens the management practices screen in the tabbed view this editor was added to;
        /// errors are logged instead of rethrown.
        /// </summary>
        public DelegateCommand OpenManagementPractices
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                         _managementPracticesTabNavigator.DisplayManagementPractices(TabbedView);
                    }
                    catch (Exception e)
                    {
                        _logger.LogError($"Error at OpenManagementPractices: {e}");

                    }
                });
            }
        }
        
        /// <summary>
        /// Each read builds a new command around the save; a failed save is logged and leaves the
        /// editor's values as they are.
        /// </summary>
        private DelegateCommand UpdateReportDataCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        await UpdateReportInformation();
                    }
                    catch (Exception e)
                    {
                        _logger.LogError($"Error at UpdateReportDataCommand: {e}");

                    }
                });
            }
        }

        /// <summary>
        /// Each read builds a new command around the fetch; a failed fetch is logged and the shown
        /// comments and option stay unchanged.
        /// </summary>
        private DelegateCommand GetReportDataCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        await GetReportInformation();
                    }
                    catch (Exception e)
                    {
                        _logger.LogError($"Error at GetReportDataCommand: {e}");
                    }
                });
            }
        }
        /// <summary>
        /// Set by LoadEditorData; every report request is made for this farm.
        /// </summary>
        private Guid _farmId;
        /// <summary>
        /// Parent report view model that receives the selected year and the crop-group option.
        /// </summary>
        private StewardshipReport_ViewModel _stewardshipReportViewModel;

        private async Task GetReportInformation()
        {
            // The year is captured before the await so the reply can be compared with the year
            // selected when it arrives.
            var year = SelectedYear;
            var getReport = await CropRecordsPCL.ServerConnection.StewardshipReport.GetStewardshipManagementReportRequest.GetStewardshipManagementReport(
                _serverConnection, _farmId, year);
            if (year != SelectedYear) return;
            var report = getReport.ReportInfo;
            // Writing the backing fields and raising the notifications by hand skips the setters,
            // so loading neither saves the report nor copies the option to the parent view model.
            _stewardshipReportComments = report.Comments;
            RaisePropertyChanged(nameof(StewardshipReportComments));
            _useCropGroup = report.UseCropGroup;
            RaisePropertyChanged(nameof(UseCropGroup));
        }
        private async Task UpdateReportInformation()
        {
            // The save sends the current year, comments and crop-group option together with the
            // client device user's contact id.
            var contactId = _clientDeviceUser.ContactID;
            await CropRecordsPCL.ServerConnection.StewardshipReport.UpdateStewardshipManagementReportRequest.UpdateStewardshipManagementReport(
                _serverConnection, _farmId, SelectedYear, StewardshipReportComments, UseCropGroup, contactId);
        }
    }
}

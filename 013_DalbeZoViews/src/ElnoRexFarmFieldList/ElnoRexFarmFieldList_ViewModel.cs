/*
 * Lists the fields that have camera images for a chosen day or month, then lets the user sort
 * them, filter them and open image tabs. SetApp stores the camera names, app and database info,
 * and runs the first load. After that, each change to SelectedDate or SelectedFarm raises
 * SelectedDateChanged, and its handler reloads. A load first asks the server for farm-field
 * records and puts them in FarmFieldList. It then queries each distinct field for its operation
 * dates and crops, and turns the latest date into one row of FieldRows. Sorting rebuilds
 * FieldRows, and the image-count filter only toggles row visibility.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Helper;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.ElnoRex.ElnoRexFarmFieldList;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using DynamicData;

namespace DalbeZo.Views.ElnoRexFarmFieldList
{
    [SRDITransient]
    public class ElnoRexFarmFieldList_ViewModel : ViewModelBase
    {
		private readonly ElnoRexImageExport_TabNavigator _elnoRexImageExportTabNavigator;
		private readonly ElnoRexImagesBlazor3DMap_TabNavigator _elnoRexImagesBlazor3DMapTabNavigator;
		
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;
        private IElnoRexServerRequestRepository _elnoRexServerRequestRepository;

        private readonly IElnoRexHelperRepository _elnoRexHelperRepository;

        /// <summary>
        /// Held in a field so Dispose can unsubscribe the same delegate instance that the
        /// constructor added.
        /// </summary>
        private readonly EventHandler _selectedDateChangedHandler;

        /// <summary>
        /// Raised by both the SelectedDate and SelectedFarm setters, so choosing a farm reloads
        /// just as a date change does.
        /// </summary>
        public event EventHandler SelectedDateChanged;

        public DBInfo DBInfo { get; set; }

        public ClientDeviceUser ClientDeviceUser => _clientDeviceUser;

        private bool _filterByMonth;

        /// <summary>
        /// Changing the mode does not reload by itself. The new range is used at the next date or
        /// farm change, or by SetApp's own load.
        /// </summary>
        public bool FilterByMonth
        {
            get => _filterByMonth;
            set
            {
                SetProperty(ref _filterByMonth, value);
                // FilterByDay is derived from this value, so its binding needs its own
                // notification.
                RaisePropertyChanged(nameof(FilterByDay));
            }

        }
        public bool FilterByDay => !FilterByMonth;

        private DateTime _selectedDate = DateTime.Now;

        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                // The event fires only when SetProperty reports a change, so assigning the same
                // date does not start another load.
                if (SetProperty(ref _selectedDate, value))
                {
                    SelectedDateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Years run from 2017 up to the current year, newest first. If the current year were 2020,
        /// the list would be 2020, 2019, 2018, 2017.
        /// </summary>
        public List<int> Years { get; } =
    Enumerable.Range(2017, DateTime.Now.Year - 2017 + 1)
            .Reverse()
            .ToList();

        public int SelectedYear
        {
            get => SelectedDate.Year;
            set
            {
                if (SelectedDate.Year == value)
                {
                    return;
                }

                // Going through SelectedDate raises the change event and reloads. SelectedYear is
                // not notified by that setter, so it is raised explicitly.
                SelectedDate = new DateTime(value, SelectedDate.Month, SelectedDate.Day);
                RaisePropertyChanged(nameof(SelectedYear));
            }
        }

        /// <summary>
        /// Names come from the current culture, and the SelectedMonth setter parses with the
        /// same culture.
        /// </summary>
        public List<string> Months { get; } =
            Enumerable.Range(1, 12)
                .Select(i => DateTimeFormatInfo.CurrentInfo.GetMonthName(i))
                .ToList();

        public string SelectedMonth
        {
            get => System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(SelectedDate.Month);
            set
            {
                // ParseExact with "MMMM" accepts only a full month name in the current culture,
                // which matches the Months list. Any other text throws FormatException.
                var parsedValue = DateTime.ParseExact(value, "MMMM", System.Globalization.CultureInfo.CurrentCulture).Month;

                if (SelectedDate.Month == parsedValue)
                {
                    return;
                }

                // Keeps the day where possible, so 31 March changed to April gives 30 April.
                SelectedDate = new DateTime(SelectedDate.Year, parsedValue, Math.Min(SelectedDate.Day, DateTime.DaysInMonth(SelectedDate.Year, parsedValue)));
                // SelectedMonth is derived from SelectedDate, so it is raised here explicitly.
                RaisePropertyChanged(nameof(SelectedMonth));
            }
        }

        private ObservableCollection<ElnoRexFarmFieldRowViewModel> _farms = new ObservableCollection<ElnoRexFarmFieldRowViewModel>();

        public ObservableCollection<ElnoRexFarmFieldRowViewModel> Farms
        {
            get { return _farms; }
            set { SetProperty(ref _farms, value); }
        }

        /// <summary>
        /// Filled from the server result in OnSelectedDateChange. PopulateFieldRows reads it to
        /// decide which fields to query.
        /// </summary>
        public ObservableCollection<ElnoRexFarmFieldRowViewModel> FarmFieldList { get; private set; } =
            new ObservableCollection<ElnoRexFarmFieldRowViewModel>();

        /// <summary>
        /// The list the view shows. It has at most one row per distinct FieldID, and the sort and
        /// filter commands work on it in place.
        /// </summary>
        public ObservableCollection<ElnoRexFarmFieldRowViewModel> FieldRows { get; private set; } =
            new ObservableCollection<ElnoRexFarmFieldRowViewModel>();

        private ElnoRexFarmFieldRowViewModel _selectedFarm;

        public ElnoRexFarmFieldRowViewModel SelectedFarm
        {
            get => _selectedFarm;
            set
            {
                if (SetProperty(ref _selectedFarm, value))
                {
                    // Reuses the date event so the reload path is the same for a farm change.
                    SelectedDateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private string _elnoRexName;

        public ElnoRexFarmFieldList_ViewModel(
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            IElnoRexHelperRepository elnoRexHelperRepository,
            IElnoRexServerRequestRepository elnoRexServerRequestRepository,
            ElnoRexImageExport_TabNavigator elnoRexImageExportTabNavigator,
            ElnoRexImagesBlazor3DMap_TabNavigator elnoRexImagesBlazor3DMapTabNavigator)
        {
            _elnoRexImageExportTabNavigator = elnoRexImageExportTabNavigator;
            _elnoRexImagesBlazor3DMapTabNavigator = elnoRexImagesBlazor3DMapTabNavigator;
            _clientDeviceUser = clientDeviceUser;
            
            _serverConnection = serverConnection;
            _elnoRexHelperRepository = elnoRexHelperRepository;
            _elnoRexServerRequestRepository = elnoRexServerRequestRepository;

            FilterMinimumNumberOfImagesCommand = new DelegateCommand(ExecuteFilterMinimumNumberOfImagesCommand);

            // The async handler catches every exception from the load and writes it to debug
            // output. IsLoading is reset on the UI thread so the busy state does not stay on after
            // a failure.
            _selectedDateChangedHandler = async (_, _) =>
            {
                try
                {
                    await OnSelectedDateChange();
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                    RunOnUIThread(() =>
                    {
                        IsLoading = false;
                    });
                }
            };
            SelectedDateChanged += _selectedDateChangedHandler;
        }

        private async Task OnSelectedDateChange()
        {
            IsLoading = true;
            BaseResultDTO<List<CropRecordsPCL.Sync.ServerSync_ElnoRex_FarmFields_Result_V1>> result;
            // Month mode queries from the 1st to the month's last day, for example 1 to 29
            // February 2024. Day mode queries from the start to the end of SelectedDate.
            if (FilterByMonth)
            {
                result = await GetElnoRexFarmFieldsForDateRangeRequest.GetElnoRexFarmFieldsForDateRange(
                    _serverConnection,
                    this.ElnoRexNames,
                    new DateTime(SelectedDate.Year, SelectedDate.Month, 1),
                    new DateTime(SelectedDate.Year, SelectedDate.Month, DateTime.DaysInMonth(SelectedDate.Year, SelectedDate.Month)));
            }
            else
            {
                result = await GetElnoRexFarmFieldsForDateRangeRequest.GetElnoRexFarmFieldsForDateRange(
                    _serverConnection,
                    this.ElnoRexNames,
                    CRDateTimeHelper.StartOfDay(SelectedDate),
                    CRDateTimeHelper.EndOfDay(SelectedDate));
            }
            // Each record gets this view model as its Parent after FarmFieldList is rebuilt.
            ElnoRexFarmField_Manager.PopulateListOfElnoRexFarmFieldViewViewModel(result.Data, FarmFieldList);
            foreach (var elnoRexFarmFields in FarmFieldList)
            {
                elnoRexFarmFields.Parent = this;
            }
            // Awaited before IsLoading is cleared, so the busy state covers the per-field queries
            // too.
            await PopulateFieldRows();

            RunOnUIThread(() =>
            {
                IsLoading = false;
            });
        }

        public string ElnoRexName
        {
            get { return _elnoRexName; }
            set
            {
                _elnoRexName = value;
                RaisePropertyChanged(nameof(ElnoRexName));
                // ShowElnoRexName reads ElnoRexNames, not this field. SetApp sets ElnoRexNames
                // first, so this notification sees the new list.
                RaisePropertyChanged(nameof(ShowElnoRexName));
            }
        }

        public override Type WPFViewType()
        {
            return typeof(ElnoRexFarmFieldList_View);
        }

        /// <summary>
        /// Must run before any date change, since loading reads ElnoRexNames and DBInfo set here.
        /// </summary>
        public async Task SetApp(CropRecordsApp app, List<string> elnoRexNames, bool isAdministratorMode)
        {
            // With exactly one camera the view starts in month mode and ElnoRexName holds that
            // camera. With several cameras it starts in day mode and the name is empty.
            IsLoading = true;
            IsAdministratorMode = isAdministratorMode;
            FilterByMonth = elnoRexNames.Count == 1;
            App = app;
            DBInfo = app.NavigationState.dbinfo;

            ElnoRexNames = elnoRexNames;
            ElnoRexName = elnoRexNames.Count == 1 ? elnoRexNames[0] : string.Empty;
            HeaderText = "SWAT CAM Images by Field";

            // Called directly rather than through the event, so exceptions here reach SetApp's
            // caller instead of the handler's catch.
            await OnSelectedDateChange();
        }

        private bool _isLoading;

        /// <summary>
        /// Incremented by every PopulateFieldRows call. A load whose captured value no longer
        /// matches discards its rows.
        /// </summary>
        private int _fieldRowsLoadVersion;

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        public bool IsAdministratorMode { get; set; } = false;

        public List<string> ElnoRexNames { get; set; }

        public RelayCommand<ElnoRexFarmFieldRowViewModel> ShowImageExportCommand
        {
            // A new command is built on each read of this property.
            get => new RelayCommand<ElnoRexFarmFieldRowViewModel>(
                async viewModel =>
                {
                    await DisplayElnoRexImageExportForRow(viewModel);
                });
        }

        private async Task DisplayElnoRexImageExportForRow(ElnoRexFarmFieldRowViewModel viewModel)
        {
            await _elnoRexImageExportTabNavigator.DisplayElnoRexImageExport(TabbedView, ElnoRexNames, viewModel, null, IsAdministratorMode);
        }

        private RelayCommand<ElnoRexFarmFieldRowViewModel> _show3dViwerCommand;

        /// <summary>
        /// Built once on first read and reused after that.
        /// </summary>
        public RelayCommand<ElnoRexFarmFieldRowViewModel> Show3dViewerCommand =>
            _show3dViwerCommand ??= new RelayCommand<ElnoRexFarmFieldRowViewModel>(DisplayElnoRex3dViewerForRow);

        public async Task DisplayElnoRex3dViewerForRow(ElnoRexFarmFieldRowViewModel viewModel)
        {
            var imageDate = viewModel.OperationDate;
            // Passes only the single ElnoRexName, which is empty when several cameras are
            // selected.
            await _elnoRexImagesBlazor3DMapTabNavigator.DisplayElnoRexImagesBlazor3DMap(TabbedView, ElnoRexName, viewModel.FarmID, viewModel.FieldID, imageDate, true);
        }

        /// <summary>
        /// Each step assigns SelectedDate, so in either mode it triggers a full reload. In month
        /// mode a step within the same month reloads the same range.
        /// </summary>
        public ICommand DecrementDateCommand =>
            new DelegateCommand(() =>
            {
                SelectedDate = SelectedDate.AddDays(-1);
            });

        public ICommand IncrementDateCommand =>
            new DelegateCommand(() =>
            {
                SelectedDate = SelectedDate.AddDays(1);
            });

        public ICommand GoToTodayCommand =>
            new DelegateCommand(() =>
            {
                // Uses the current time of day as well as the date. Day mode works only from its
                // date, through StartOfDay and EndOfDay.
                SelectedDate = DateTime.Now;
            });

        /// <summary>
        /// Sorts by farm, then field, then crop, each compared with StringNaturalComparer.
        /// </summary>
        public ICommand SortByFarmCommand =>
            new DelegateCommand(() =>
            {
                var naturalComparer = new StringNaturalComparer();

                // The rows are copied to a list before FieldRows is cleared. OrderBy is lazy, and
                // sorting the live collection after Clear would yield nothing.
                var fieldRowItems = GetFieldRows();
                FieldRows.ClearObservableCollection();
                FieldRows.AddRange(
                    fieldRowItems
                        .OrderBy(x => x.FarmName, naturalComparer)
                        .ThenBy(x => x.FieldName, naturalComparer)
                        .ThenBy(x => x.CropName, naturalComparer)
                );
            });

        public ICommand SortByFieldCommand =>
            new DelegateCommand(() =>
            {
                var naturalComparer = new StringNaturalComparer();

                var fieldRowItems = GetFieldRows();
                FieldRows.ClearObservableCollection();
                FieldRows.AddRange(
                    fieldRowItems
                        .OrderBy(x => x.FieldName, naturalComparer)
                        .ThenBy(x => x.FarmName, naturalComparer)
                        .ThenBy(x => x.CropName, naturalComparer)
                );
            });

        public ICommand SortByCropCommand =>
            new DelegateCommand(() =>
            {
                var naturalComparer = new StringNaturalComparer();

                var fieldRowItems = GetFieldRows();
                FieldRows.ClearObservableCollection();
                // Sorts by crop, and within a crop puts the newest operation date first, then
                // orders by farm and field.
                FieldRows.AddRange(
                    fieldRowItems.OrderBy(x => x.CropName, naturalComparer)
                        .ThenByDescending(x => x.OperationDate)
                        .ThenBy(x => x.FarmName, naturalComparer)
                        .ThenBy(x => x.FieldName, naturalComparer)
                );
            });

        public ICommand SortByDateCommand =>
            new DelegateCommand(() =>
            {
                var naturalComparer = new StringNaturalComparer();

                var fieldRowItems = GetFieldRows();
                FieldRows.ClearObservableCollection();
                // No tie-break is given, and LINQ ordering is stable, so rows with equal dates
                // keep their current relative order.
                FieldRows.AddRange(
                    fieldRowItems.OrderByDescending(x => x.OperationDate)
                );
            });

        public ICommand SortByNumberOfImages =>
            new DelegateCommand(() =>
            {
                var fieldRowItems = GetFieldRows();
                FieldRows.ClearObservableCollection();
                // Sorts by image count, highest first, and rows with equal counts keep their
                // current order.
                FieldRows.AddRange(
                    fieldRowItems.OrderByDescending(x => x.ImageCount)
                );
            });

        /// <summary>
        /// Assigned in the constructor. It re-applies the visibility filter using the current
        /// toggle and threshold.
        /// </summary>
        public ICommand FilterMinimumNumberOfImagesCommand { get; private set; }

        private bool _filterMinimumNumberOfImages = false;

        public bool FilterMinimumNumberOfImages
        {
            get
            {
                return _filterMinimumNumberOfImages;
            }
            set
            {
                _filterMinimumNumberOfImages = value;
                RaisePropertyChanged(nameof(FilterMinimumNumberOfImages));
            }
        }

        public bool ShowElnoRexName => ElnoRexNames != null && ElnoRexNames.Count == 1;

        /// <summary>
        /// The default threshold is 100 images. The setter re-applies the filter right away only
        /// while filtering is switched on.
        /// </summary>
        private int _minimumNumberOfImages = 100;

        public int MinimumNumberOfImages
        {
            get
            {
                return _minimumNumberOfImages;
            }
            set
            {
                _minimumNumberOfImages = value;
                RaisePropertyChanged(nameof(MinimumNumberOfImages));

                if (FilterMinimumNumberOfImages)
                {
                    ExecuteFilterMinimumNumberOfImagesCommand();
                }
            }
        }

        private async Task PopulateFieldRows()
        {
            // Captures this load's version before clearing, so the check at the end can tell
            // whether a newer load has started since.
            var loadVersion = System.Threading.Interlocked.Increment(ref _fieldRowsLoadVersion);
            RunOnUIThread(() =>
            {
                FieldRows.ClearObservableCollection();
            });

            // A ConcurrentBag is used because the per-field tasks may add rows from different
            // threads after their awaits resume.
            ConcurrentBag<ElnoRexFarmFieldRowViewModel> rows = new();
            // With a single camera the queries are limited to ElnoRexName. Otherwise they cover
            // all cameras on the field.
            var forSingleElnoRex = ElnoRexNames.Count == 1;

            // DistinctBy issues one query per FieldID, and the first record for that FieldID
            // supplies the farm and field names for the row.
            await Task.WhenAll(FarmFieldList
                .DistinctBy(x => x.FieldID)
                .Select(async x =>
                {
                    var field = new Field(DBInfo) {FieldID = x.FieldID};

                    GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO result;

                    // The ranges match those used in OnSelectedDateChange, so each per-field query
                    // covers the same period as the server list.
                    if (FilterByMonth)
                    {
                        var from = new DateTime(
                            SelectedDate.Year,
                            SelectedDate.Month,
                            1);
                        var to = new DateTime(
                            SelectedDate.Year,
                            SelectedDate.Month,
                            DateTime.DaysInMonth(SelectedDate.Year, SelectedDate.Month));

                        if (forSingleElnoRex)
                        {
                            result = await _elnoRexHelperRepository.GetElnoRexOperationDatesAndCropsForSingleElnoRexAndField(
                                ElnoRexName,
                                field,
                                from,
                                to);    
                        }
                        else
                        {
                            result = await _elnoRexHelperRepository.GetElnoRexOperationDatesAndCropsForFieldInDateRange(
                                field,
                                from,
                                to);
                        }
                    }
                    else
                    {
                        if (forSingleElnoRex)
                        {
                            result = await _elnoRexHelperRepository.GetElnoRexOperationDatesAndCropsForSingleElnoRexAndField(
                                ElnoRexName,
                                field,
                                CRDateTimeHelper.StartOfDay(SelectedDate),
                                CRDateTimeHelper.EndOfDay(SelectedDate));
                        }
                        else
                        {
                            result = await _elnoRexHelperRepository.GetElnoRexOperationDatesAndCropsForFieldInDateRange(
                                field,
                                CRDateTimeHelper.StartOfDay(SelectedDate),
                                CRDateTimeHelper.EndOfDay(SelectedDate));
                        }
                    }

                    // A field with no operation dates in the range produces no row.
                    if (result.Data == null || result.Data.Count == 0)
                    {
                        return;
                    }

                    // Data is keyed by operation date, and only the latest date becomes a row. For
                    // example, with dates on the 3rd and the 17th, the row shows the 17th's image
                    // count and crop.
                    var latestDate = result.Data.Keys.Max();

                    var data = result.Data[latestDate];
                    var numImages = data.Item1;
                    var cropName = data.Item2;
                    var fieldName = x.FieldName;
                    var fieldId = x.FieldID;

                    var farmId = x.FarmID;
                    var farmName = x.FarmName;
                    {
                        var imageCount = (int)numImages;
                        rows.Add(new ElnoRexFarmFieldRowViewModel(
                            farmId,
                            farmName,
                            fieldId,
                            fieldName,
                            cropName)
                        {
                            OperationDate = latestDate,
                            ImageCount = imageCount,
                        });
                    }
                }));
           
            // The version check and the add run on the UI thread. Rows from a superseded load are
            // dropped, and the rest are added newest first.
            RunOnUIThread(() =>
            {
                // Only the most recent reload replaces the rows.
                if (loadVersion != System.Threading.Volatile.Read(ref _fieldRowsLoadVersion))
                {
                    return;
                }

                FieldRows.AddRange(
                    rows.OrderByDescending(x => x.OperationDate)
                );
            });
        }

        /// <summary>
        /// Rows under the threshold are hidden while filtering is on and shown again when it is
        /// off. Rows are never removed, so sorting keeps them. With a threshold of 100, a 40-image
        /// row is hidden only while filtering is on.
        /// </summary>
        private void ExecuteFilterMinimumNumberOfImagesCommand()
        {
            var stopwatch = Stopwatch.StartNew();
            foreach (var fieldRow in FieldRows)
            {
                if (fieldRow.ImageCount < MinimumNumberOfImages)
                {
                    // Only rows below the threshold depend on the toggle. Rows at or above it are
                    // always visible.
                    fieldRow.IsVisible = !FilterMinimumNumberOfImages;
                }
                else
                {
                    fieldRow.IsVisible = true;
                }
            }

            stopwatch.Stop();
        }

        /// <summary>
        /// Returns a snapshot, so callers can clear FieldRows and still enumerate the old rows.
        /// </summary>
        private List<ElnoRexFarmFieldRowViewModel> GetFieldRows()
        {
            return FieldRows.ToList();
        }

        /// <summary>
        /// Unsubscribes first so no further date or farm change starts a load. It then empties the
        /// collections before calling the base Dispose.
        /// </summary>
        public override void Dispose()
        {
            SelectedDateChanged -= _selectedDateChangedHandler;

            FarmFieldList.ClearObservableCollection();
            FieldRows.ClearObservableCollection();
            Farms.ClearObservableCollection();

            base.Dispose();
        }
    }
}

/*
 * Drives the farm and field diagnostics screen. SetApp fetches the farms for the given names,
 * builds a company list headed by an "All" entry plus name-sorted farm rows, then loads each
 * farm's status with at most five running at once. Choosing a company filters the farm rows.
 * Choosing a farm starts a background load of its fields, and changing the year pushes it to every
 * farm row and reloads statuses and fields. A shared load counter makes an older field load drop
 * its rows once a newer one has started.
 */
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Collections.ObjectModel;
using DynamicData;

namespace DalbeZo.Views.ElnoRex.ElnoRexDiagnostics
{
	[SRDITransient]
    public class ElnoRexDiagnosticsViewModel : ViewModelBase
    {
        #region Private Fields
        private MELLAREXServerConnection _serverConnection;
        private ObservableCollection<GetElnoRexFarms_Farm_DTO> _farmIdList;
        private ObservableCollection<GetElnoRexFarms_Farm_DTO> _companiesList;
        private GetElnoRexFarms_Farm_DTO _selectedCompany;
        private Guid _selectedFarm;
        private ObservableCollection<ElnoRexDiagnosticsFarmViewModel> _filteredFarmRows;
        private ClientDeviceUser _clientDeviceUser;
        private int _selectedYear;
        private bool _isLoading;
        /// <summary>
        /// Incremented by each field load; a load adds rows or clears IsLoading only while its
        /// number is still the latest.
        /// </summary>
        private int _loadVersion;
        #endregion


        #region Public Properties
        public DBInfo DBInfo { get; set; }
        public bool FailedToLoad { get; set; }
        public bool IsAdministrator { get; set; }

        public ObservableCollection<GetElnoRexFarms_Farm_DTO> FarmIdList
        {
            get => _farmIdList;
            set
            {
                _farmIdList = value;
                RaisePropertyChanged("FarmIdList");
            }
        }
        
        
        public ObservableCollection<GetElnoRexFarms_Farm_DTO> CompaniesList
        {
            get => _companiesList;
            set
            {
                _companiesList = value;
                RaisePropertyChanged("CompaniesList");
            }
        }

        public GetElnoRexFarms_Farm_DTO SelectedCompany
        {
            get => _selectedCompany;
            set
            {
                if (_selectedCompany != value)
                {
                    _selectedCompany = value;
                    RaisePropertyChanged("SelectedCompany");
                    FilterFarmsListByCompany();
                }
            }
        }

        /// <summary>
        /// Private and raises no change notification. A new ID starts a field load in the
        /// background without awaiting it, and setting the same ID again does not reload.
        /// </summary>
        private Guid SelectedFarm
        {
            get => _selectedFarm;
            set
            {
                if (_selectedFarm != value)
                {
                    _selectedFarm = value;
                    Task.Run(() => LoadFieldRowsForFarmId(_selectedFarm));
                }
            }
        }

        public ObservableCollection<ElnoRexDiagnosticsFarmViewModel> FilteredFarmRows
        {
            get => _filteredFarmRows;
            set
            {
                _filteredFarmRows = value;
                RaisePropertyChanged("FilteredFarmRows");
            }
        }

        public ClientDeviceUser ClientDeviceUser
        {
            get => _clientDeviceUser;
            set
            {
                _clientDeviceUser = value;
                RaisePropertyChanged("ClientDeviceUser");
            }
        }

        public SuspendableBindingList<int> FarmYears
        {
            get => _farmYears;
            set
            {
                _farmYears = value;
                RaisePropertyChanged("FarmYears");
            }
        }

        public int SelectedYear
        {
            get => _selectedYear;
            set
            {
                // A change made while a field load is running is ignored, and the old year stays
                // in force.
                if (_selectedYear != value && !IsLoading)
                {
                    _selectedYear = value;
                    FieldRows.Clear();
                    // The farm rows must hold the new year before their statuses are reloaded on
                    // the next line.
                    SetFarmRowYear();
                    Task.Run(() => PerformAsyncFarmStatusOperations());
                    RaisePropertyChanged("SelectedYear");
                    
                    // Fields reload only once a farm has been chosen.
                    if(_selectedFarm != Guid.Empty)
                        Task.Run(() => LoadFieldRowsForFarmId(_selectedFarm));
                }
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    RaisePropertyChanged("IsLoading");
                }
            }
        }
        #endregion


        #region Public Methods
        public override Type WPFViewType() => typeof(ElnoRexDiagnosticsView);
        #endregion


        #region Private Methods
        private void FilterFarmsListByCompany()
        {
            // The "All" entry, whose CompanyId is Guid.Empty, shares the FarmRows instance itself,
            // so later additions show up. Any other company gets a filtered copy. Setting
            // SelectedCompany to null makes this line throw.
            if (_selectedCompany.CompanyId == Guid.Empty)
                FilteredFarmRows = FarmRows;
            else
                FilteredFarmRows = new ObservableCollection<ElnoRexDiagnosticsFarmViewModel>(
                    FarmRows.Where(f => f.CompanyId == _selectedCompany.CompanyId));
        }
        #endregion


        #region Performing Operations
        /// <summary>
        /// Every farm row, sorted by FarmName; FilteredFarmRows is either this collection or a
        /// subset copied from it.
        /// </summary>
        public ObservableCollection<ElnoRexDiagnosticsFarmViewModel> FarmRows { get; set; } = new();
        public bool IsFlyoutOpen
        {
            get => _isFlyoutOpen;
            set
            {
                _isFlyoutOpen = value;
                RaisePropertyChanged(nameof(IsFlyoutOpen));
            }
        }

        /// <summary>
        /// Each read builds a new command that flips IsFlyoutOpen.
        /// </summary>
        public ICommand ToggleFlyoutCommand
        {
            get => new DelegateCommand(() =>
            {
                IsFlyoutOpen = !IsFlyoutOpen;
            });
        }

        public ObservableCollection<ElnoRexDiagnosticsFieldViewModel> FieldRows { get; set; } = new();
        /// <summary>
        /// Filled once per instance from GetFarmYears, so a screen left open over a new year keeps
        /// the old list.
        /// </summary>
        private SuspendableBindingList<int> _farmYears = GetFarmYears();
        private bool _isFlyoutOpen;
        #endregion


        public ElnoRexDiagnosticsViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        #region Setup
        /// <summary>
        /// Must run before the other members are used, since it sets the year, DBInfo and App and
        /// loads the farm rows they work on.
        /// </summary>
        public async Task SetApp(CropRecordsApp app, List<string> elnoRexNames)
        {
            IsAdministrator = _clientDeviceUser.IsAdministrator;
            // Assigning the field rather than the property skips the clearing and reloading that
            // the SelectedYear setter does.
            _selectedYear = DateTime.Now.Year;
            DBInfo = app.NavigationState.dbinfo;
            App = app;
            HeaderText = "SWAT CAM Farms";
            
            var farmIds = await GetActiveElnoRexFarmIds(elnoRexNames);
            // A failed fetch has already set FailedToLoad, so the screen is left with no farms.
            if (farmIds == null) return;
            UpdateCompanyListAndFarmRows(farmIds);

            await PerformAsyncFarmStatusOperations();
        }
        #endregion


        private void UpdateCompanyListAndFarmRows(IEnumerable<GetElnoRexFarms_Farm_DTO> farmsResult)
        {
            var farms = farmsResult as GetElnoRexFarms_Farm_DTO[] ?? farmsResult.ToArray();
            FarmIdList = new ObservableCollection<GetElnoRexFarms_Farm_DTO>(farms);
            
            // Protect against duplicates
            var companyHashSet = new HashSet<Guid>();
            // HashSet.Add returns false for a repeat, so only the first farm seen for each company
            // stays in the list.
            var uniqueCompanies = farms.Where(x => companyHashSet.Add(x.CompanyId));
            CompaniesList = new ObservableCollection<GetElnoRexFarms_Farm_DTO>(uniqueCompanies);
            // The "All" entry goes at index 0, and its Guid.Empty ID is what
            // FilterFarmsListByCompany checks for.
            CompaniesList.Insert(0, new GetElnoRexFarms_Farm_DTO { CompanyId = Guid.Empty, CompanyName = "All" });

            // Convert farm list to ViewModels and sort by FarmName
            var allFarmViewModels = FarmIdList.Select(farmInfo => new ElnoRexDiagnosticsFarmViewModel(
                farmInfo.FarmId, farmInfo.FarmName, farmInfo.CompanyId, farmInfo.CompanyName, this))
                .ToList();
            var sortedFarms = allFarmViewModels.OrderBy(farm => farm.FarmName).ToList();

            // Add to FarmRows in sorted order
            RunOnUIThread(() => { FarmRows.AddRange(sortedFarms); });

            // The filter starts at "All" by pointing at FarmRows itself.
            FilteredFarmRows = FarmRows;
        }

        /// <summary>
        /// All tasks start at once, and the semaphore lets at most five LoadFarmStatus calls run
        /// together. With twelve farms, seven wait until slots free up.
        /// </summary>
        private async Task PerformAsyncFarmStatusOperations()
        {
            var semaphore = new SemaphoreSlim(5);
            var tasks = new List<Task>();

            foreach (var farm in FarmRows)
            {
                tasks.Add(Task.Run(async () =>
                {
                    await semaphore.WaitAsync();
                    try
                    {
                        await farm.LoadFarmStatus(_serverConnection);
                    }
                    catch (Exception ex)
                    {
                        // A failure is logged and swallowed, so one farm's error neither stops the
                        // others nor faults WhenAll.
                        Console.WriteLine($"Error processing farm {farm.FarmId}: {ex.Message}");
                    }
                    finally
                    {
                        // Releasing in finally frees the slot even after an exception.
                        semaphore.Release();
                    }
                }));
            }

            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// Contains no await, so it finishes at once; the field load runs in the background,
        /// started by the SelectedFarm setter.
        /// </summary>
        public async Task SetSelectedFarm(Guid farmId)
        {
            SelectedFarm = farmId;
        }

        public async Task LoadFieldRowsForFarmId(Guid farmId)
        {
            // If farm A's load takes number 1 and farm B's then takes 2, rows from A that arrive
            // later are discarded, and A's finally leaves IsLoading set for B.
            var version = Interlocked.Increment(ref _loadVersion);
            try
            {
                IsLoading = true;

                RunOnUIThread(() => { FieldRows.Clear(); });

                var results = await FarmGetFields_ServerRequest.FarmGetFields(_serverConnection, farmId);

                var comparator = new StringNaturalComparer();

                // Fields load in parallel and arrive in completion order, which the sort below
                // puts back into order.
                await Task.WhenAll(results.Fields.Select(async field =>
                    {
                        var newFieldViewModel = new ElnoRexDiagnosticsFieldViewModel();
                        await newFieldViewModel.LoadRow(field, farmId, SelectedYear, _serverConnection);

                        RunOnUIThread(() =>
                        {
                            // The check runs on the UI thread at the moment of adding, so a load
                            // that is overtaken mid-way stops adding its rows.
                            if (version == Volatile.Read(ref _loadVersion)) FieldRows.Add(newFieldViewModel);
                        });
                    }
                ));

                // FieldRows is rebuilt in FieldName order using the comparer.
                RunOnUIThread(() =>
                {
                    var sortedFields = FieldRows.OrderBy(f => f.FieldName, comparator).ToList();
                    FieldRows.Clear();
                    foreach (var f in sortedFields) FieldRows.Add(f);
                });
            }
            finally
            {
                // Runs even if the server request throws, so only the latest load can clear the
                // busy flag.
                if (version == Volatile.Read(ref _loadVersion)) IsLoading = false;
            }
        }

        /// <summary>
        /// Marks the screen failed and clears the busy flag.
        /// </summary>
        private void SetFailedToLoad()
        {
            FailedToLoad = true;
            IsLoading = false;
        }

        private async Task<IEnumerable<GetElnoRexFarms_Farm_DTO>> GetActiveElnoRexFarmIds(List<string> elnoRexNames)
        {
            var results = await GetElnoRexFarmsRequest.GetElnoRexFarms(_serverConnection, elnoRexNames);

            // A null result or a result with Success false both count as failure.
            if (results is { Success: true }) return results.Farms;

            SetFailedToLoad();

            return null;
        }

        /// <summary>
        /// Lists years from the current one down to 2020, newest first; a current year five above
        /// the minimum gives six entries.
        /// </summary>
        private static SuspendableBindingList<int> GetFarmYears()
        {
            const int minimumYear = 2020;
            var currentYear = DateTime.Now.Year;

            SuspendableBindingList<int> farmYearsList = [];

            for (var i = currentYear; i >= minimumYear; i--) farmYearsList.Add(i);

            return farmYearsList;
        }

        /// <summary>
        /// Called from SelectedYear before the status reload, so every row carries the new year
        /// first.
        /// </summary>
        private void SetFarmRowYear()
        {
            // Every farm gets the new year, whether or not it is in the current filter.
            foreach (var row in FarmRows) row.SelectedYear = SelectedYear;
        }
    }
}

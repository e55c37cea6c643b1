/*
 * Backs the user's ElnoRex list screen. It loads ElnoRex results from the server, turns them into
 * name-sorted row view models and keeps a filtered collection in step with the search text. SetApp
 * drives the load: TabbedView must be assigned first, then it fetches results, builds the master
 * list and ElnoRexNames, and applies the current filter. The filtered collection is cleared and
 * refilled in place, so bindings keep the same instance. PerformAsyncFarmStatusOperations fills in
 * worker status for the shown rows. The commands open other ElnoRex tabs through injected
 * navigators, passing either one row's name or every loaded name.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.ElnoRex.ElnoRexWorkerStatus;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using DynamicData;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect
{
    [SRDITransient]
    public class UserElnoRexs_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Raw server results from the last SetApp, read by PopulateElnoRexRows. It is null until
        /// SetApp runs.
        /// </summary>
        private List<ServerSync_GetElnoRexs_ElnoRex_Result_V1> _elnoRexs { get; set; }

        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _connection;
        private ElnoRexImageExport_TabNavigator _elnoRexImageExportTabNavigator;
        private ElnoRexCompleteOperations_TabNavigator _elnoRexCompleteOperationsTabNavigator;
        private ElnoRexDiagnostics_TabNavigator _elnoRexDiagnosticsTabNavigator;
        private ElnoRexFarmFieldListTabNavigator _elnoRexFarmFieldListTabNavigator;
        private ElnoRexImageTroubleshooting_TabNavigator _elnoRexImageTroubleshootingTabNavigator;
        private ElnoRexWorkerStatus_TabNavigator _elnoRexWorkerStatusTabNavigator;
        private ObservableCollection<string> _months;
        private ObservableCollection<string> _companiesNames;
        private string _searchText = string.Empty;
        private bool _isLoading = false;

        /// <summary>
        /// Sentinel search text: entering this value, in any letter case, shows every row, just as
        /// an empty search does.
        /// </summary>
        private string _defaultElnoRexName = "All Elnorexs";
        private List<string> _elnoRexNames;
        /// <summary>
        /// Bound list whose contents change only through Clear and AddRange; the instance itself is
        /// kept.
        /// </summary>
        private ObservableCollection<UserElnoRexRow_ViewModel> _filteredElnoRexRowViewModels

            = new ObservableCollection<UserElnoRexRow_ViewModel>();

        /// <summary>
        /// Master list of every loaded row in name order. The filter always rebuilds from it, and
        /// PopulateElnoRexRows replaces it with a new instance.
        /// </summary>
        private ObservableCollection<UserElnoRexRow_ViewModel> _allElnoRexViewModels =
            new ObservableCollection<UserElnoRexRow_ViewModel>();

        private ICollectionView _filteredElnoRexRowViewModelsView;


        public UserElnoRexs_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection,
            ElnoRexImageExport_TabNavigator elnoRexImageExportTabNavigator,
                    ElnoRexCompleteOperations_TabNavigator elnoRexCompleteOperationsTabNavigator,
            ElnoRexDiagnostics_TabNavigator elnoRexDiagnosticsTabNavigator,
            ElnoRexFarmFieldListTabNavigator elnoRexFarmFieldListTabNavigator,
            ElnoRexImageTroubleshooting_TabNavigator elnoRexImageTroubleshootingTabNavigator,
            ElnoRexWorkerStatus_TabNavigator elnoRexWorkerStatusTabNavigator)
        {
            _clientDeviceUser = clientDeviceUser;
            _connection = serverConnection;
            _elnoRexImageExportTabNavigator = elnoRexImageExportTabNavigator;
            _elnoRexCompleteOperationsTabNavigator = elnoRexCompleteOperationsTabNavigator;
            _elnoRexDiagnosticsTabNavigator = elnoRexDiagnosticsTabNavigator;
            _elnoRexFarmFieldListTabNavigator = elnoRexFarmFieldListTabNavigator;
            _elnoRexImageTroubleshootingTabNavigator = elnoRexImageTroubleshootingTabNavigator;
            _elnoRexWorkerStatusTabNavigator = elnoRexWorkerStatusTabNavigator;
        }

        public ObservableCollection<UserElnoRexRow_ViewModel> FilteredElnoRexRowViewModels
        {
            get { return _filteredElnoRexRowViewModels; }
            set
            {
                SetProperty(ref _filteredElnoRexRowViewModels, value);
            }
        }

        public override Type WPFViewType()
        {
            return typeof(Views.ElnoRex.UserElnoRexs.UserElnoRexs_View);
        }

        public List<string> ElnoRexNames
        {
            get { return _elnoRexNames; }
            set { SetProperty(ref _elnoRexNames, value); }
        }

        /// <summary>
        /// Every assignment refilters at once. Before rows are loaded, the master list is empty, so
        /// the result is an empty list.
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                SetProperty(ref _searchText, value);
                FilterByElnoRexName();
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetProperty(ref _isLoading, value);
            }
        }

        /// <summary>
        /// Precondition: TabbedView must already be set, since its App is assigned here. IsLoading
        /// stays true across the server call and the row building.
        /// </summary>
        public async Task SetApp(CropRecordsApp app)
        {
            IsLoading = true;
            App = app;
            TabbedView.App = app;
            HeaderText = "SWAT CAMs";

            var getElnoRexsTask = GetElnoRexs();
            await Task.WhenAll(getElnoRexsTask);

            // The task has already completed here, so this await only unwraps its list.
            _elnoRexs = await getElnoRexsTask;

            PopulateElnoRexRows();

            IsLoading = false;
        }

        private async Task<List<ServerSync_GetElnoRexs_ElnoRex_Result_V1>> GetElnoRexs()
        {
            List<ServerSync_GetElnoRexs_ElnoRex_Result_V1> elnoRexs =
                new List<ServerSync_GetElnoRexs_ElnoRex_Result_V1>();
            var result = await GetElnoRexsRequest.GetElnoRexs(_connection);

            // A null response or one flagged with Errors yields an empty list, so the screen shows
            // no rows instead of failing.
            if (result is null) return elnoRexs;
            if (result.Errors) return elnoRexs;

            return result.ElnoRexs;
        }

        /// <summary>
        /// Rows are built in server order and then sorted once. ElnoRexNames takes that sorted
        /// order, and it is what the all-names commands pass on.
        /// </summary>
        private void PopulateElnoRexRows()
        {
            List<UserElnoRexRow_ViewModel> unorderedElnoRexRows =
                _elnoRexs.Select(CreateElnoRexViewModel).ToList();
            List<UserElnoRexRow_ViewModel> elnoRexRows = OrderElnoRexsByName(unorderedElnoRexRows);

            ElnoRexNames = elnoRexRows.Select(x => x.Name).ToList();

            _allElnoRexViewModels = new ObservableCollection<UserElnoRexRow_ViewModel>(elnoRexRows);
            // The filter call below clears this list before refilling it, so repeated population
            // does not duplicate rows.
            FilteredElnoRexRowViewModels.AddRange(_allElnoRexViewModels);
            FilterByElnoRexName();
        }

        private List<UserElnoRexRow_ViewModel> OrderElnoRexsByName(List<UserElnoRexRow_ViewModel> elnoRexs)
        {
            // Sorts by the first letter run, then by the first digit run as a number, so "Cam2"
            // comes before "Cam10". A name with no digits sorts before those with digits under the
            // same letter run.
            return elnoRexs
                .OrderBy(item => Regex.Match(item.Name, "[a-zA-Z]+").Value)
                .ThenBy(item => ElnoRexConnectViewModel.FirstNumber(item.Name))
                .ToList();
        }

        private UserElnoRexRow_ViewModel CreateElnoRexViewModel(ServerSync_GetElnoRexs_ElnoRex_Result_V1 elnoRex)
        {
            var elnoRexViewModel = new UserElnoRexRow_ViewModel();
            elnoRexViewModel.SetElnoRexResultV1(elnoRex);

            return elnoRexViewModel;
        }

        /// <summary>
        /// Rebuilds the shown rows from the master list. Empty or null text, or the sentinel name,
        /// restores all rows. Otherwise only rows whose name contains the text, ignoring case, are
        /// kept and re-sorted. For example, "cam1" keeps "Cam1" and "Cam10" but not "Cam2".
        /// </summary>
        private void FilterByElnoRexName()
        {
            IsLoading = true;
            var lowerSearchText = SearchText?.ToLowerInvariant();

            if (string.Equals(lowerSearchText, _defaultElnoRexName, StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(lowerSearchText))
            {
                FilteredElnoRexRowViewModels.Clear();
                FilteredElnoRexRowViewModels.AddRange(_allElnoRexViewModels);
            }
            else
            {
                FilteredElnoRexRowViewModels.Clear();
                FilteredElnoRexRowViewModels.AddRange(OrderElnoRexsByName(
                    _allElnoRexViewModels.Where(row =>
                     row.Name.Contains(lowerSearchText, StringComparison.OrdinalIgnoreCase)).ToList()));
            }

            IsLoading = false;
        }

        /// <summary>
        /// Loads worker status for each row in the filtered list as it stands when the loop runs,
        /// with at most five requests in flight through the semaphore. A failing row is logged to
        /// the console and does not stop the others. The method completes when all rows finish.
        /// </summary>
        public async Task PerformAsyncFarmStatusOperations()
        {
            var semaphore = new SemaphoreSlim(5);
            var tasks = new List<Task>();

            foreach (var elnoRex in FilteredElnoRexRowViewModels)
            {
                tasks.Add(Task.Run(async () =>
                {
                    // Waited on inside each task, so all tasks start at once but only five pass
                    // this point at a time. The finally block frees the slot even on failure.
                    await semaphore.WaitAsync();
                    try
                    {
                        await LoadElnoRexStatus(elnoRex);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Error processing elnorex {elnoRex.Name}: {ex.Message}");
                    }
                    finally
                    {
                        semaphore.Release();
                    }
                }));
            }

            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// Only a non-null, successful result changes the row. Otherwise it keeps its previous
        /// status, which is Loading for a new row.
        /// </summary>
        private async Task LoadElnoRexStatus(UserElnoRexRow_ViewModel elnoRex)
        {
            var result = await GetElnoRexWorkersStatusByElnoRexNameRequest.GetElnoRexWorkersStatusByElnoRexName(_connection, elnoRex.Name);
            if (result is not null && result.Success)
            {
                elnoRex.WorkersStatus = ElnorexWorkerStatus_Manager.GetSummaryStatus(result.Data);
            }
        }

        /// <summary>
        /// Each get builds a new command instance. Per-row commands take the row from the command
        /// parameter and pass only its name.
        /// </summary>
        public RelayCommand<UserElnoRexRow_ViewModel> ViewByFieldForRowCommand
        {
            get
            {
                return new RelayCommand<UserElnoRexRow_ViewModel>(async elnoRexRowViewModel =>
                {
                    await _elnoRexFarmFieldListTabNavigator.DisplayElnoRexFarmFieldList(TabbedView, _clientDeviceUser,
                        new List<String> { elnoRexRowViewModel.Name }, false);
                });
            }
        }

        public RelayCommand<UserElnoRexRow_ViewModel> ViewImagesByRowCommand
        {
            get
            {
                return new RelayCommand<UserElnoRexRow_ViewModel>(async (retViewModel) =>
                {
                    await _elnoRexImageExportTabNavigator.DisplayElnoRexImageExport(TabbedView,
                        new List<string> { retViewModel.Name }, null, null, false);
                });
            }
        }

        /// <summary>
        /// Passes every loaded name, not just the filtered ones, so the tab covers all ElnoRexs
        /// whatever the search text. Before SetApp finishes, this list is null.
        /// </summary>
        public DelegateCommand ViewByFieldsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await _elnoRexFarmFieldListTabNavigator.DisplayElnoRexFarmFieldList(TabbedView, _clientDeviceUser, _elnoRexNames, false);
                });
            }
        }

        public DelegateCommand ViewImagesCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await _elnoRexImageExportTabNavigator.DisplayElnoRexImageExport(TabbedView, _elnoRexNames, null, null, false);
                });
            }
        }

		/// <summary>
		/// Also passes every loaded name rather than the filtered subset.
		/// </summary>
		public DelegateCommand OpenElnoRexFarmListCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					await _elnoRexDiagnosticsTabNavigator.DisplayElnoRexFarmList(TabbedView, _elnoRexNames);
				});
			}
		}

		public RelayCommand<UserElnoRexRow_ViewModel> ViewImageTroubleshootingCommand
		{
			get
			{
				return new RelayCommand<UserElnoRexRow_ViewModel>(async row =>
				{
					await _elnoRexImageTroubleshootingTabNavigator.DisplayElnoRexElnoRexImageTroubleshooting(TabbedView, row.Name);
				});
			}
		}

		public RelayCommand<UserElnoRexRow_ViewModel> ViewOperationStatusForElnoRexCommand
		{
			get
			{
				return new RelayCommand<UserElnoRexRow_ViewModel>(async row =>
				{
					await _elnoRexCompleteOperationsTabNavigator.DisplayElnoRexCompleteOperations(TabbedView, false, row.Name);
				});
			}
		}

		public RelayCommand<UserElnoRexRow_ViewModel> ViewWorkerStatusForElnoRexCommand
		{
			get
			{
				return new RelayCommand<UserElnoRexRow_ViewModel>(async row =>
				{
					await _elnoRexWorkerStatusTabNavigator.DisplayElnoRexWorkerStatus(TabbedView, false, row.Name);
				});
			}
		}


		/// <summary>
		/// Hands the master row collection to ViewModelBase_Manager.ClearObservableCollection
		/// before the base cleanup. The filtered list holds the same row objects.
		/// </summary>
		public override void Dispose()
        {
            ViewModelBase_Manager.ClearObservableCollection(_allElnoRexViewModels);

            base.Dispose();
        }
    }
}

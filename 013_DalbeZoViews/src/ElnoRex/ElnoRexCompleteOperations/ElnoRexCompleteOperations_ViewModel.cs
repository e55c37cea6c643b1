/*
 * Fetches completed operations for a selected date from the server and shows them as rows, one per
 * date and field. SetApp must be called first: it sets the mode and name, sets the date without
 * starting a reload, builds the header and awaits the first load. Each later SelectedDate change
 * starts a background reload. A shared version counter lets only the newest load replace the rows
 * or clear IsLoading. In administrator mode with no name set, every operation is fetched;
 * otherwise the per-name request is used and rows are kept only where that name appears.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using DynamicData;

namespace DalbeZo.Views.ElnoRex.ElnoRexCompleteOperations
{

    [SRDITransient]
    public class ElnoRexCompleteOperations_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Navigator that ViewOperationStatusCommand uses to open the operation status tab.
        /// </summary>
        private DalbeZo.Views.MainWPF.TabbedView.ElnoRexOperationStatus_TabNavigator ess;
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Set to true when a request returns null or reports failure.
        /// </summary>
        public bool FailedToLoad { get; set; } = false;

        ObservableCollection<ElnoRexCompleteOperations_Row_ViewModel> _elnoRexOperationsViewModels;

        public ObservableCollection<ElnoRexCompleteOperations_Row_ViewModel> ElnoRexOperationsViewModels
        {
            get { return _elnoRexOperationsViewModels; }
            set { SetProperty(ref _elnoRexOperationsViewModels, value); }
        }

        public ElnoRexCompleteOperations_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, MainWPF.TabbedView.ElnoRexOperationStatus_TabNavigator elnoRexOperationStatusTabNavigator)
        {
            ess = elnoRexOperationStatusTabNavigator;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;

            _elnoRexOperationsViewModels = new ObservableCollection<ElnoRexCompleteOperations_Row_ViewModel>();

            this._elnoRexName = string.Empty;
        }

        public override Type WPFViewType()
        {
            return typeof(ElnoRexCompleteOperationsView);
        }

        /// <summary>
        /// Incremented on each date change. Every load reads it before its request and drops its
        /// response if it has changed. Example: two quick date changes make it 1 then 2, so the
        /// first request's late reply is ignored.
        /// </summary>
        int _loadVersion;

        bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        private DateTime _selectedDate;
        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                // Skips the reload when a binding writes back the same date.
                if (_selectedDate != value)
                {
                    SetProperty(ref _selectedDate, value);
                    // Fire and forget load on the thread pool
                    _ = Task.Run(() => HandleDateChange());
                }
            }
        }

        private string _elnoRexName;
        public string ElnoRexName
        {
            get { return this._elnoRexName; }
            set { SetProperty(ref _elnoRexName, value); }
        }

        private bool _isAdministratorMode;
        public bool IsAdministratorMode
        {
            get { return _isAdministratorMode; }
            set { SetProperty(ref _isAdministratorMode, value); }
        }

        /// <summary>
        /// Inverse of IsAdministratorMode: the name is shown only when viewing a single ElnoRex.
        /// </summary>
        public bool ShowElnoRexName
        {
            get { return !IsAdministratorMode; }
        }

        public async Task SetApp(CropRecordsApp app, bool isAdministratorMode, string elnoRexName = "")
        {
            IsLoading = true;
            App = app;

            // Set before the header and the load, since both read ElnoRexName.
            this._elnoRexName = elnoRexName;
            IsAdministratorMode = isAdministratorMode;

            // Sets the field directly so the SelectedDate setter does not start a second, parallel
            // load.
            _selectedDate = DateTime.Now;
            // For example, administrator mode gives "ElnoRex Completed Operations - All Elnorexs",
            // and the name "X" gives "ElnoRex Completed Operations - X".
            HeaderText = "ElnoRex Completed Operations" + (IsAdministratorMode ? " - All Elnorexs" : " - " + ElnoRexName);

            await LoadOperations();

            IsLoading = false;
        }

        async Task HandleDateChange()
        {
            int version = System.Threading.Interlocked.Increment(ref _loadVersion);
            IsLoading = true;
            await LoadOperations();
            // Only the newest handler clears the flag, so an older load finishing late cannot hide
            // the indicator while a newer one is running.
            if (version == System.Threading.Volatile.Read(ref _loadVersion))
                IsLoading = false;
        }

        private async Task LoadOperations()
        {
            // Administrator mode with a blank name lists every ElnoRex; a name, or
            // non-administrator mode, uses the per-name request.
            if (string.IsNullOrWhiteSpace(this.ElnoRexName) && this.IsAdministratorMode)
            {
                await GetAllElnoRexOperations();
            }
            else
            {
                await GetElnoRexOperationsForElnoRex();
            }
        }

        private async Task GetAllElnoRexOperations()
        {
            // Version is captured before the await so a date change during the request can be
            // detected afterwards.
            int version = System.Threading.Volatile.Read(ref _loadVersion);
            var result = await AdminGetElnoRexCompletedOperationsRequest.AdminGetElnoRexCompletedOperations(_serverConnection, this.SelectedDate);
            if (version != System.Threading.Volatile.Read(ref _loadVersion))
                return;

            if (result != null && result.Success)
            {
                SetResults(result.Data);
            }
            else
            {
                SetFailedToLoad();
            }
        }

        private async Task GetElnoRexOperationsForElnoRex()
        {
            int version = System.Threading.Volatile.Read(ref _loadVersion);
            var result = await GetElnoRexCompletedOperationsForUserRequest.GetElnoRexCompletedOperationsForUser(_serverConnection, this.SelectedDate, this.ElnoRexName);
            if (version != System.Threading.Volatile.Read(ref _loadVersion))
                return;

            if (result != null && result.Success)
            {
                SetResults(result.Data, filterByElnoRexName: true);
            }
            else
            {
                SetFailedToLoad();
            }
        }

        private void SetResults(List<ServerSync_Admin_ElnoRex_ElnoRexOperation> operations, bool filterByElnoRexName = false)
        {
            // Records with exactly equal OperationDate values and the same FieldId merge into one
            // row; any difference in the time part gives separate rows.
            List<ElnoRexCompleteOperations_Row_ViewModel> elnoRexOperationViewModelList = operations
                .GroupBy(s => (s.OperationDate, s.FieldId))
                .Select(g => new ElnoRexCompleteOperations_Row_ViewModel(g))
                .ToList();

            if (filterByElnoRexName == true)
            {
                // "A, B" splits to "A" and "B", and the match against ElnoRexName is exact and
                // case-sensitive, so a row stays only if this ElnoRex took part.
                elnoRexOperationViewModelList = elnoRexOperationViewModelList.Where(vm => vm.ElnoRexNames.Split(',')
                        .Select(name => name.Trim())
                        .Contains(this.ElnoRexName)).ToList();
            }

            //can call on UI thread or BG
            RunOnUIThread(() =>
            {
                // Clearing first makes each load replace the rows instead of adding to them; the
                // work is done on the UI thread because this can run from the Task.Run reload.
                ViewModelBase_Manager.ClearObservableCollection(ElnoRexOperationsViewModels);
                ElnoRexOperationsViewModels.AddRange(elnoRexOperationViewModelList);
            });
        }

        private void SetFailedToLoad()
        {
            FailedToLoad = true;
            // Cleared here without a version check, so any failed response stops the loading
            // indicator.
            IsLoading = false;
        }

        /// <summary>
        /// Builds a new command on each get; it opens the status tab with the current mode and
        /// name.
        /// </summary>
        public ICommand ViewOperationStatusCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                       {
                           await ess.DisplayElnoRexOperationStatus(TabbedView, IsAdministratorMode, ElnoRexName);
                       });
            }
        }

        public override void Dispose()
        {
            //Clear Observable Collection, need to remove any event handlers
            ViewModelBase_Manager.ClearObservableCollection(this._elnoRexOperationsViewModels);

            base.Dispose();
        }
    }
}

/*
 * Admin list of TaskBus messages, read a page at a time through a pager, with task-type, status
 * and keyword filters, lookup by task id, detail tabs and batch resend. SetApp starts everything:
 * it creates a pager with empty filters, loads the first 20 rows, and then builds the filter
 * checkboxes from the task types and statuses that pager reports. Keyword edits and checkbox
 * changes go through OnFilterChanged, which waits 300 ms for input to settle and then, on the UI
 * thread, replaces the pager with a new one built from the current filters. Selection is stored on
 * each row's IsSelected flag, and SelectedCount is computed from those flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Admin.AdminTaskBusMessages
{
    [SRDITransient]
    public class AdminTaskBusMessages_ViewModel : ViewModelBase
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly MELLAREXServerConnection _srServerConnection;
        private readonly AdminTaskBusMessageDetail_TabNavigator _detailTabNavigator;
        private readonly ClientDeviceUser _clientDeviceUser;

        public override Type WPFViewType() => typeof(AdminTaskBusMessages_View);

        /// <summary>
        /// Refreshing replaces the whole pager rather than changing its filters, so the setter
        /// raises a change notice and bindings move to the new instance.
        /// </summary>
        private AdminTaskBusMessagesPager _pager;
        public AdminTaskBusMessagesPager Pager
        {
            get => _pager;
            private set
            {
                _pager = value;
                OnPropertyChanged(nameof(Pager));
            }
        }

        /// <summary>
        /// Both lists are filled only by PopulateFilterOptions, which runs after the first load, so
        /// later refreshes change the rows but never the options offered.
        /// </summary>
        public ObservableCollection<AdminTaskBusMessagesFilter_ViewModel> TaskTypeFilters { get; set; } = new();
        public ObservableCollection<AdminTaskBusMessagesFilter_ViewModel> StatusFilters { get; set; } = new();

        /// <summary>
        /// Guards the swap of the debounce token source, so a change that cancels the pending wait
        /// and a change that installs a new one cannot interleave.
        /// </summary>
        private readonly object _filterLock = new object();

        private readonly ICommand _onFilterChangedCommand;
        private CancellationTokenSource _filterDebounceTokenSource;

        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set { _isLoading = value; OnPropertyChanged(nameof(IsLoading)); }
        }

        private bool _filtersLoaded;
        public bool FiltersLoaded
        {
            get => _filtersLoaded;
            set { _filtersLoaded = value; OnPropertyChanged(nameof(FiltersLoaded)); }
        }

        /// <summary>
        /// Unlike KeywordFilter, setting this starts no refresh; it is read only when
        /// SearchByIdCommand runs.
        /// </summary>
        private string _searchTaskId = "";
        public string SearchTaskId
        {
            get => _searchTaskId;
            set
            {
                _searchTaskId = value;
                OnPropertyChanged(nameof(SearchTaskId));
            }
        }

        private string _keywordFilter = "";
        public string KeywordFilter
        {
            get => _keywordFilter;
            set
            {
                _keywordFilter = value;
                OnPropertyChanged(nameof(KeywordFilter));
                // Fires on every change, such as each keystroke; the debounce in OnFilterChanged
                // folds a quick run of edits into a single refresh.
                OnFilterChanged();
            }
        }

        private bool _isResending;
        public bool IsResending
        {
            get => _isResending;
            set { _isResending = value; OnPropertyChanged(nameof(IsResending)); }
        }

        private string _resendMessage = "";
        public string ResendMessage
        {
            get => _resendMessage;
            set { _resendMessage = value; OnPropertyChanged(nameof(ResendMessage)); }
        }

        private bool _resendSuccess;
        public bool ResendSuccess
        {
            get => _resendSuccess;
            set { _resendSuccess = value; OnPropertyChanged(nameof(ResendSuccess)); }
        }

        /// <summary>
        /// Only loaded rows are counted, and since nothing caches the value, whoever changes a
        /// row's IsSelected must raise this property by hand (see NotifySelectedCountChanged).
        /// </summary>
        public int SelectedCount => Pager?.Items?.Count(i => i.IsSelected) ?? 0;

        private TaskBusMessageRow _selectedItem;
        public TaskBusMessageRow SelectedItem
        {
            get => _selectedItem;
            set { _selectedItem = value; OnPropertyChanged(nameof(SelectedItem)); }
        }

        public AdminTaskBusMessages_ViewModel(IServiceProvider serviceProvider,
            MELLAREXServerConnection serverConnection,
            AdminTaskBusMessageDetail_TabNavigator detailTabNavigator,
            ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _srServerConnection = serverConnection;
            _detailTabNavigator = detailTabNavigator;
            _clientDeviceUser = clientDeviceUser;

            _onFilterChangedCommand = new DelegateCommand(OnFilterChanged);

            HeaderText = "TaskBus Messages";
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            InitializePager();
        }

        void InitializePager()
        {
            Pager = _serviceProvider.GetRequiredService<AdminTaskBusMessagesPager>();
            Pager.SetFilters(new List<string>(), new List<string>(), "");
            LoadInitialData();
        }

        /// <summary>
        /// Not awaited by SetApp. IsLoading stays true while the first 20 rows load, and
        /// FiltersLoaded is set only once the filter options exist.
        /// </summary>
        private async void LoadInitialData()
        {
            IsLoading = true;
            await Pager.LoadMoreIfNeeded(20, true);

            // populate filter options from what we've loaded
            PopulateFilterOptions();

            IsLoading = false;
            FiltersLoaded = true;
        }

        private void PopulateFilterOptions()
        {
            TaskTypeFilters.Clear();
            foreach (var taskType in Pager.AvailableTaskTypes)
            {
                TaskTypeFilters.Add(new AdminTaskBusMessagesFilter_ViewModel(taskType, _onFilterChangedCommand));
            }

            StatusFilters.Clear();
            foreach (var status in Pager.AvailableStatuses)
            {
                StatusFilters.Add(new AdminTaskBusMessagesFilter_ViewModel(status, _onFilterChangedCommand));
            }

            OnPropertyChanged(nameof(TaskTypeFilters));
            OnPropertyChanged(nameof(StatusFilters));
        }

        /// <summary>
        /// Each call cancels the previous wait and starts a new one. Example: typing "a" then "b"
        /// within 300 ms cancels the wait for "a", whose Task.Delay throws TaskCanceledException,
        /// which is swallowed; only the wait for "b" reaches RefreshWithFilters.
        /// </summary>
        void OnFilterChanged()
        {
            lock (_filterLock)
            {
                _filterDebounceTokenSource?.Cancel();
                _filterDebounceTokenSource = new CancellationTokenSource();
            }
            var token = _filterDebounceTokenSource.Token;

            Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(300, token);
                    // Covers a cancel that arrives after the delay has finished but before this
                    // check runs.
                    if (!token.IsCancellationRequested)
                    {
                        // The wait runs on the thread pool, so the refresh is sent back to the UI
                        // thread, where the bound properties and collections are changed.
                        RunOnUIThread(() => RefreshWithFilters());
                    }
                }
                catch (TaskCanceledException) { }
            });
        }

        public ICommand RefreshCommand => new DelegateCommand(() => RefreshWithFilters());
        public ICommand SearchByIdCommand => new DelegateCommand(() => SearchByTaskId());
        /// <summary>
        /// This and RowDoubleClickCommand do the same thing, and both do nothing when no row is
        /// selected.
        /// </summary>
        public ICommand OpenDetailCommand => new DelegateCommand(() =>
        {
            if (SelectedItem != null)
                OpenTaskDetail(SelectedItem);
        });
        public ICommand RowDoubleClickCommand => new DelegateCommand(() =>
        {
            if (SelectedItem != null)
                OpenTaskDetail(SelectedItem);
        });

        public ICommand SelectAllCommand => new DelegateCommand(SelectAll);
        public ICommand SelectNoneCommand => new DelegateCommand(SelectNone);
        public ICommand ResendSelectedCommand => new DelegateCommand(async () => await ResendSelected());

        private void SelectAll()
        {
            if (Pager?.Items == null) return;
            foreach (var item in Pager.Items)
                item.IsSelected = true;
            OnPropertyChanged(nameof(SelectedCount));
        }

        private void SelectNone()
        {
            if (Pager?.Items == null) return;
            foreach (var item in Pager.Items)
                item.IsSelected = false;
            OnPropertyChanged(nameof(SelectedCount));
        }

        /// <summary>
        /// Sends the TaskIDs of every selected loaded row as one batch. On success the rows are
        /// updated locally (Status "New", errors cleared, deselected) instead of being reloaded; on
        /// failure the server's error message is shown and the selection is kept.
        /// </summary>
        private async Task ResendSelected()
        {
            var selectedItems = Pager?.Items?.Where(i => i.IsSelected).ToList();
            if (selectedItems == null || selectedItems.Count == 0)
            {
                ResendMessage = "No items selected.";
                ResendSuccess = false;
                return;
            }

            IsResending = true;
            ResendMessage = "";

            var taskGuids = selectedItems.Select(i => i.TaskID).ToList();
            var result = await AdminResendTaskBusMessagesBatchRequest.ResendAdminTaskBusMessagesBatch(
                _srServerConnection, taskGuids);

            if (result.Success)
            {
                ResendSuccess = true;
                ResendMessage = $"Successfully resent {result.ResendCount} task(s).";
                foreach (var item in selectedItems)
                {
                    item.Status = "New";
                    item.ErrorMessages = "";
                    item.IsSelected = false;
                }
                OnPropertyChanged(nameof(SelectedCount));
            }
            else
            {
                ResendSuccess = false;
                ResendMessage = result.ErrorMessage;
            }
            IsResending = false;
        }

        /// <summary>
        /// Rows do not notify this view model when their IsSelected changes, so a caller that
        /// toggles a single row calls this to refresh the displayed count.
        /// </summary>
        public void NotifySelectedCountChanged()
        {
            OnPropertyChanged(nameof(SelectedCount));
        }

        /// <summary>
        /// Blank input is ignored, and the id is trimmed before parsing. Text that is not a GUID
        /// does nothing, while a valid GUID opens a detail tab even if that task is not among the
        /// loaded rows.
        /// </summary>
        private void SearchByTaskId()
        {
            if (string.IsNullOrWhiteSpace(SearchTaskId)) return;

            if (Guid.TryParse(SearchTaskId.Trim(), out var taskId))
            {
                _detailTabNavigator.DisplayTaskBusMessageDetail(TabbedView, taskId);
            }
        }

        private void OpenTaskDetail(TaskBusMessageRow row)
        {
            if (row == null) return;
            _detailTabNavigator.DisplayTaskBusMessageDetail(TabbedView, row.TaskID);
        }

        /// <summary>
        /// Reads the Value of each checked task-type and status filter together with KeywordFilter,
        /// resolves a new pager, and loads its first 20 rows.
        /// </summary>
        private async void RefreshWithFilters()
        {
            IsLoading = true;

            var taskTypeFilters = TaskTypeFilters.Where(f => f.IsSelected).Select(f => f.Value).ToList();
            var statusFilters = StatusFilters.Where(f => f.IsSelected).Select(f => f.Value).ToList();

            // Recreate the pager with new filters
            Pager = _serviceProvider.GetRequiredService<AdminTaskBusMessagesPager>();
            Pager.SetFilters(taskTypeFilters, statusFilters, KeywordFilter);
            await Pager.LoadMoreIfNeeded(20, true);

            IsLoading = false;
        }

        /// <summary>
        /// Cancels any pending debounce first, so no refresh is started by a timer that outlives
        /// this view model, and then clears the filter collections before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            _filterDebounceTokenSource?.Cancel();
            _filterDebounceTokenSource?.Dispose();

            ViewModelBase_Manager.ClearObservableCollection(TaskTypeFilters);
            ViewModelBase_Manager.ClearObservableCollection(StatusFilters);

            base.Dispose();
        }
    }
}

/*
 * Backs an admin screen for inspecting and steering a server-side ERA5 work queue and for
 * requesting backfills. SetApp starts an asynchronous load of filter choices, which fills the
 * bindable lists. Two searches then fill separate grids: one filters by area, year and month, the
 * other by status. Each row wraps a queue item DTO and can open a detail tab. Retry and
 * pause/resume send one request per selected row and patch the row's Status locally on success.
 * Backfill validates its choices and sends a single start request.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.Admin.AdminEra5Diagnostics
{
    /// <summary>
    /// Selectable integer for the backfill checklists. It holds years in BackfillYears and
    /// day-of-month numbers in BackfillDays. The IsSelected setter raises PropertyChanged on every
    /// set, even when the value is unchanged.
    /// </summary>
    public class BackfillYearItem : INotifyPropertyChanged
    {
        private bool _isSelected;

        public int Year { get; }

        public BackfillYearItem(int year) { Year = year; }

        public bool IsSelected
        {
            get => _isSelected;
            set { _isSelected = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected))); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// Grid row around one queue item DTO. Most properties read straight through to Item. Status
    /// and RetryCount also write back into Item and raise PropertyChanged, so the grid refreshes
    /// after a retry or pause without a new search.
    /// </summary>
    public class Era5QueueItemRow : INotifyPropertyChanged
    {
        private bool _isSelected;
        private readonly Action<Era5QueueItemRow> _openDetail;

        public AdminEra5QueueItemDTO Item { get; }

        public Era5QueueItemRow(AdminEra5QueueItemDTO item, Action<Era5QueueItemRow> openDetail)
        {
            Item = item;
            _openDetail = openDetail;
        }

        public bool IsSelected
        {
            get => _isSelected;
            set { _isSelected = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected))); }
        }

        public Guid MessageId => Item.MessageId;
        public String Era5NodeKey => Item.Era5NodeKey;
        public int TimeoutMinutes => Item.TimeoutMinutes;
        public String Status { get => Item.Status; set { Item.Status = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Status))); } }
        public int RetryCount { get => Item.RetryCount; set { Item.RetryCount = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(RetryCount))); } }
        public int MaxRetries => Item.MaxRetries;
        public DateTime CreatedAt => Item.CreatedAt;
        public DateTime? VisibleAt => Item.VisibleAt;
        public DateTime? StartedAt => Item.StartedAt;
        public DateTime? CompletedAt => Item.CompletedAt;
        public String? ErrorMessage => Item.ErrorMessage;
        /// <summary>
        /// Passes this row to the callback supplied by the view model, which is how a row opens its
        /// detail tab; a new command object is built on each read.
        /// </summary>
        public ICommand OpenDetailCommand => new DelegateCommand(() => _openDetail(this));

        public event PropertyChangedEventHandler PropertyChanged;
    }

    [SRDITransient]
    public class AdminEra5Diagnostics_ViewModel : ViewModelBase
    {
        public override Type WPFViewType() { return typeof(AdminEra5Diagnostics_View); }

        private readonly ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Passed to every server request made by this class.
        /// </summary>
        private readonly MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Resolves a new detail view model for each detail tab that is opened.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        #region Private bindable members

        private BindingList<String> _areasOfInterest = new BindingList<String>();
        private BindingList<int> _years = new BindingList<int>();
        private BindingList<int> _months = new BindingList<int>();
        private BindingList<String> _statuses = new BindingList<String>();
        private BindingList<String> _availableAreasOfInterest = new BindingList<String>();
        private String? _selectedBackfillArea;
        private BindingList<BackfillYearItem> _backfillYears = new BindingList<BackfillYearItem>();
        /// <summary>
        /// Fixed month choices 1 to 12; a null BackfillMonth means the backfill covers whole years.
        /// </summary>
        public List<int> BackfillMonthOptions { get; } = Enumerable.Range(1, 12).ToList();
        private int? _backfillMonth;
        private BindingList<BackfillYearItem> _backfillDays = new BindingList<BackfillYearItem>();
        private bool _isBackfillRunning;
        private String _backfillStatusText = "";

        #endregion

        #region Node Key Search section

        private BindingList<Era5QueueItemRow> _queueItems = new BindingList<Era5QueueItemRow>();
        private String? _selectedArea;
        private int? _selectedYear;
        private int? _selectedMonth;
        private String? _selectedStatusFilter;
        private bool _isLoading;

        #endregion

        #region Status View section

        private BindingList<Era5QueueItemRow> _statusViewItems = new BindingList<Era5QueueItemRow>();
        private String _statusText = "";

        #endregion

        public BindingList<String> AreasOfInterest { get => _areasOfInterest; set { _areasOfInterest = value; OnPropertyChanged("AreasOfInterest"); } }
        public BindingList<int> Years { get => _years; set { _years = value; OnPropertyChanged("Years"); } }
        public BindingList<int> Months { get => _months; set { _months = value; OnPropertyChanged("Months"); } }
        public BindingList<String> Statuses { get => _statuses; set { _statuses = value; OnPropertyChanged("Statuses"); } }
        public BindingList<String> AvailableAreasOfInterest { get => _availableAreasOfInterest; set { _availableAreasOfInterest = value; OnPropertyChanged("AvailableAreasOfInterest"); } }
        public String? SelectedBackfillArea { get => _selectedBackfillArea; set { _selectedBackfillArea = value; OnPropertyChanged("SelectedBackfillArea"); } }
        public BindingList<BackfillYearItem> BackfillYears { get => _backfillYears; set { _backfillYears = value; OnPropertyChanged("BackfillYears"); } }
        /// <summary>
        /// Setting the month rebuilds BackfillDays. Choosing a month resets the day checklist to
        /// all ticked, and clearing it empties the list.
        /// </summary>
        public int? BackfillMonth { get => _backfillMonth; set { _backfillMonth = value; OnPropertyChanged("BackfillMonth"); UpdateBackfillDays(); } }
        public BindingList<BackfillYearItem> BackfillDays { get => _backfillDays; set { _backfillDays = value; OnPropertyChanged("BackfillDays"); } }
        public bool IsBackfillRunning { get => _isBackfillRunning; set { _isBackfillRunning = value; OnPropertyChanged("IsBackfillRunning"); } }
        public String BackfillStatusText { get => _backfillStatusText; set { _backfillStatusText = value; OnPropertyChanged("BackfillStatusText"); } }
        public String? SelectedArea { get => _selectedArea; set { _selectedArea = value; OnPropertyChanged("SelectedArea"); } }
        public int? SelectedYear { get => _selectedYear; set { _selectedYear = value; OnPropertyChanged("SelectedYear"); } }
        public int? SelectedMonth { get => _selectedMonth; set { _selectedMonth = value; OnPropertyChanged("SelectedMonth"); } }
        public String? SelectedStatusFilter { get => _selectedStatusFilter; set { _selectedStatusFilter = value; OnPropertyChanged("SelectedStatusFilter"); } }
        public BindingList<Era5QueueItemRow> QueueItems { get => _queueItems; set { _queueItems = value; OnPropertyChanged("QueueItems"); } }
        public BindingList<Era5QueueItemRow> StatusViewItems { get => _statusViewItems; set { _statusViewItems = value; OnPropertyChanged("StatusViewItems"); } }
        public bool IsLoading { get => _isLoading; set { _isLoading = value; OnPropertyChanged("IsLoading"); } }
        public String StatusText { get => _statusText; set { _statusText = value; OnPropertyChanged("StatusText"); } }

        public AdminEra5Diagnostics_ViewModel(
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _serviceProvider = serviceProvider;
            HeaderText = "ERA5 Diagnostics";
        }

        /// <summary>
        /// Called after construction; the tab navigator calls it after setting TabbedView. It
        /// assigns App and starts the filter load, which is not awaited because LoadNodeKeyParts is
        /// async void.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadNodeKeyParts();
        }

        #region Node Key Search commands

        public ICommand SearchByNodeKeyCommand => new DelegateCommand(async () => await SearchByNodeKey());
        public ICommand SearchByStatusCommand => new DelegateCommand(async () => await SearchByStatus());
        /// <summary>
        /// The Status View grid reuses the same retry and pause logic as the node key grid, passing
        /// its own row list.
        /// </summary>
        public ICommand RetrySelectedCommand => new DelegateCommand(async () => await RetrySelected(QueueItems));
        public ICommand PauseSelectedCommand => new DelegateCommand(async () => await PauseSelected(QueueItems));
        public ICommand RetryStatusViewSelectedCommand => new DelegateCommand(async () => await RetrySelected(StatusViewItems));
        public ICommand PauseStatusViewSelectedCommand => new DelegateCommand(async () => await PauseSelected(StatusViewItems));
        public ICommand SelectAllCommand => new DelegateCommand(() => SetAllSelected(QueueItems, true));
        public ICommand SelectNoneCommand => new DelegateCommand(() => SetAllSelected(QueueItems, false));
        public ICommand SelectAllStatusViewCommand => new DelegateCommand(() => SetAllSelected(StatusViewItems, true));
        public ICommand SelectNoneStatusViewCommand => new DelegateCommand(() => SetAllSelected(StatusViewItems, false));

        public ICommand StartBackfillCommand => new DelegateCommand(async () => await StartBackfill());
        public ICommand SelectAllBackfillYearsCommand => new DelegateCommand(() => { foreach (var y in BackfillYears) y.IsSelected = true; });
        public ICommand SelectNoneBackfillYearsCommand => new DelegateCommand(() => { foreach (var y in BackfillYears) y.IsSelected = false; });
        public ICommand ClearBackfillMonthCommand => new DelegateCommand(() => { BackfillMonth = null; });
        public ICommand SelectAllBackfillDaysCommand => new DelegateCommand(() => { foreach (var d in BackfillDays) d.IsSelected = true; });
        public ICommand SelectNoneBackfillDaysCommand => new DelegateCommand(() => { foreach (var d in BackfillDays) d.IsSelected = false; });

        /// <summary>
        /// Reloads every filter list from the server; BackfillYears is left as is because it is
        /// only seeded when empty.
        /// </summary>
        public ICommand RefreshFiltersCommand => new DelegateCommand(() => LoadNodeKeyParts());
        /// <summary>
        /// Clears only the area, year and month filters; SelectedStatusFilter and both result grids
        /// are left unchanged.
        /// </summary>
        public ICommand ClearNodeKeyFiltersCommand => new DelegateCommand(() =>
        {
            SelectedArea = null;
            SelectedYear = null;
            SelectedMonth = null;
        });

        private static void SetAllSelected(BindingList<Era5QueueItemRow> items, bool selected)
        {
            foreach (var item in items) item.IsSelected = selected;
        }

        /// <summary>
        /// Opens one detail tab per message. The identifier embeds MessageId, so a second request
        /// for the same item focuses the existing tab. The detail view model is handed the Item
        /// object held by the row.
        /// </summary>
        private void OpenDetail(Era5QueueItemRow row)
        {
            var identifier = $"Era5QueueItem_{row.MessageId}";
            if (TabbedView.ScreenAlreadyExists(identifier)) { TabbedView.FocusTab(identifier); return; }

            var toShow = _serviceProvider.GetRequiredService<AdminEra5QueueItemDetail_ViewModel>();
            toShow.TabbedView = TabbedView;
            toShow.App = App;
            toShow.LoadItem(row.Item);
            TabbedView.AddDocument(toShow, identifier);
        }

        #endregion

        #region Node Key Search implementation

        /// <summary>
        /// Declared async void so SetApp and the refresh command can start it without awaiting.
        /// There is no Task for a caller to observe, so every exception is caught here and shown in
        /// StatusText.
        /// </summary>
        private async void LoadNodeKeyParts()
        {
            try
            {
                var result = await AdminGetEra5QueueNodeKeyPartsRequest.GetAdminEra5QueueNodeKeyParts(_serverConnection);

                // All list changes run inside RunOnUIThread because the BindingLists raise change
                // events to bound WPF controls. Each list is cleared and refilled in place, so the
                // bindings keep the same instances.
                RunOnUIThread(() =>
                {
                    AreasOfInterest.Clear();
                    foreach (var a in result.AreasOfInterest) AreasOfInterest.Add(a);

                    Years.Clear();
                    foreach (var y in result.Years) Years.Add(y);

                    Months.Clear();
                    foreach (var m in result.Months) Months.Add(m);

                    Statuses.Clear();
                    foreach (var s in result.Statuses) Statuses.Add(s);

                    AvailableAreasOfInterest.Clear();
                    foreach (var a in result.AvailableAreasOfInterest) AvailableAreasOfInterest.Add(a);

                    // Backfill years are seeded only on the first load, from the current year
                    // minus 12 through the current year (13 entries). A refresh therefore neither
                    // duplicates them nor drops the user's ticks.
                    if (BackfillYears.Count == 0)
                    {
                        var currentYear = DateTime.Now.Year;
                        for (int y = currentYear - 12; y <= currentYear; y++)
                            BackfillYears.Add(new BackfillYearItem(y));
                    }
                });
            }
            catch (Exception ex)
            {
                RunOnUIThread(() => StatusText = "Error loading filters: " + ex.Message);
            }
        }

        /// <summary>
        /// Queries by area, year and month with status null; any of the three left unset is sent as
        /// null. Results replace QueueItems, each row wrapped with OpenDetail as its open callback,
        /// and StatusText reports the count, e.g. "42 items found". IsLoading is cleared in finally
        /// whether the request succeeds or throws.
        /// </summary>
        private async Task SearchByNodeKey()
        {
            IsLoading = true;
            StatusText = "Searching...";

            try
            {
                var result = await AdminGetEra5QueueItemsRequest.GetAdminEra5QueueItems(
                    _serverConnection,
                    status: null,
                    areaOfInterest: SelectedArea,
                    year: SelectedYear,
                    month: SelectedMonth);

                RunOnUIThread(() =>
                {
                    QueueItems.Clear();
                    foreach (var item in result.Items)
                        QueueItems.Add(new Era5QueueItemRow(item, OpenDetail));
                    StatusText = $"{result.Items.Count} items found";
                });
            }
            catch (Exception ex)
            {
                RunOnUIThread(() => StatusText = "Error: " + ex.Message);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Mirrors SearchByNodeKey with only the status filter set, filling StatusViewItems
        /// instead; both searches write the same StatusText and IsLoading.
        /// </summary>
        private async Task SearchByStatus()
        {
            IsLoading = true;
            StatusText = "Searching...";

            try
            {
                var result = await AdminGetEra5QueueItemsRequest.GetAdminEra5QueueItems(
                    _serverConnection,
                    status: SelectedStatusFilter,
                    areaOfInterest: null,
                    year: null,
                    month: null);

                RunOnUIThread(() =>
                {
                    StatusViewItems.Clear();
                    foreach (var item in result.Items)
                        StatusViewItems.Add(new Era5QueueItemRow(item, OpenDetail));
                    StatusText = $"{result.Items.Count} items found";
                });
            }
            catch (Exception ex)
            {
                RunOnUIThread(() => StatusText = "Error: " + ex.Message);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Selected rows are copied to a list first, and nothing happens when none are ticked.
        /// Requests go out one at a time, in order, and each row that succeeds is shown locally as
        /// Pending with RetryCount 0. With three selected and one refused, the text ends as "Retry
        /// complete: 2 succeeded, 1 failed". An exception stops the loop, so later rows are not
        /// sent, and StatusText shows only the error.
        /// </summary>
        private async Task RetrySelected(BindingList<Era5QueueItemRow> items)
        {
            var selected = items.Where(i => i.IsSelected).ToList();
            if (selected.Count == 0) return;

            IsLoading = true;
            StatusText = $"Retrying {selected.Count} item(s)...";
            int successCount = 0, failCount = 0;

            try
            {
                foreach (var row in selected)
                {
                    var result = await AdminRetryEra5QueueItemRequest.RetryAdminEra5QueueItem(
                        _serverConnection, row.MessageId);

                    if (result.Success) { successCount++; RunOnUIThread(() => { row.Status = "Pending"; row.RetryCount = 0; }); }
                    else failCount++;
                }

                RunOnUIThread(() => StatusText = $"Retry complete: {successCount} succeeded, {failCount} failed");
            }
            catch (Exception ex)
            {
                RunOnUIThread(() => StatusText = "Error: " + ex.Message);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Works like RetrySelected over the selected rows, with its own progress and summary text.
        /// </summary>
        private async Task PauseSelected(BindingList<Era5QueueItemRow> items)
        {
            var selected = items.Where(i => i.IsSelected).ToList();
            if (selected.Count == 0) return;

            IsLoading = true;
            StatusText = $"Pausing/Resuming {selected.Count} item(s)...";
            int successCount = 0, failCount = 0;

            try
            {
                foreach (var row in selected)
                {
                    var result = await AdminPauseEra5QueueItemRequest.PauseAdminEra5QueueItem(
                        _serverConnection, row.MessageId);

                    // One request serves both pause and resume. The local flip turns PendingPaused
                    // into Pending and any other status into PendingPaused, based on the row's
                    // last known Status.
                    if (result.Success) { successCount++; RunOnUIThread(() => row.Status = row.Status == "PendingPaused" ? "Pending" : "PendingPaused"); }
                    else failCount++;
                }

                RunOnUIThread(() => StatusText = $"Pause/Resume complete: {successCount} succeeded, {failCount} failed");
            }
            catch (Exception ex)
            {
                RunOnUIThread(() => StatusText = "Error: " + ex.Message);
            }
            finally
            {
                IsLoading = false;
            }
        }

        #endregion

        #region Backfill implementation

        /// <summary>
        /// Rebuilds the day checklist with every day ticked; without a month it stays empty. The
        /// count is 31 unless exactly one year is ticked, in which case DateTime.DaysInMonth gives
        /// the real length: month 2 with one leap year ticked yields 29 days, and with two years
        /// ticked yields 31. It runs only from the BackfillMonth setter, so ticking years
        /// afterwards does not resize the list.
        /// </summary>
        private void UpdateBackfillDays()
        {
            BackfillDays.Clear();

            if (!BackfillMonth.HasValue) return;

            var daysInMonth = 31;
            var selectedYears = BackfillYears.Where(y => y.IsSelected).Select(y => y.Year).ToList();
            if (selectedYears.Count == 1)
            {
                daysInMonth = DateTime.DaysInMonth(selectedYears[0], BackfillMonth.Value);
            }

            for (int d = 1; d <= daysInMonth; d++)
            {
                // The Year property of BackfillYearItem holds the day number here.
                BackfillDays.Add(new BackfillYearItem(d) { IsSelected = true });
            }
        }

        /// <summary>
        /// Validates in order: an area must be chosen, at least one year ticked, and, when a month
        /// is set, at least one day ticked. Each failure sets BackfillStatusText and returns before
        /// any request is sent.
        /// </summary>
        private async Task StartBackfill()
        {
            if (string.IsNullOrEmpty(SelectedBackfillArea))
            {
                BackfillStatusText = "Please select an area of interest.";
                return;
            }

            var years = BackfillYears.Where(y => y.IsSelected).Select(y => y.Year).ToArray();
            if (years.Length == 0) { BackfillStatusText = "Please select at least one year."; return; }

            int[]? selectedDays = null;
            if (BackfillMonth.HasValue)
            {
                // Year here is the day number; the ticked days are sorted ascending.
                var allSelected = BackfillDays.Where(d => d.IsSelected).Select(d => d.Year).OrderBy(d => d).ToArray();
                if (allSelected.Length == 0) { BackfillStatusText = "Please select at least one day."; return; }
                // Days are sent as null when no month is set or every listed day is ticked, and
                // otherwise as the sorted ticked days. For example, with days 1 to 31 listed and
                // only 5 and 2 ticked, selectedDays is [2, 5].
                if (BackfillDays.All(d => d.IsSelected)) selectedDays = null;
                else selectedDays = allSelected;
            }

            // The description takes one of three shapes (no month, a whole month, or chosen days)
            // and is reused in the success message.
            var description = BackfillMonth == null
                ? SelectedBackfillArea + ", years: " + string.Join(", ", years)
                : selectedDays == null
                    ? $"{SelectedBackfillArea}, {string.Join(", ", years)}, month {BackfillMonth}"
                    : $"{SelectedBackfillArea}, {string.Join(", ", years)}, month {BackfillMonth}, days: {string.Join(", ", selectedDays)}";

            // Backfill has its own running flag and status text, so it shares no state with the
            // search section's IsLoading and StatusText.
            IsBackfillRunning = true;
            BackfillStatusText = "Starting backfill for " + description + "...";

            try
            {
                // One request carries the area, the years, the optional month and the optional
                // days. On success the reply's DaysEnqueued count is shown; otherwise its
                // ErrorMessage is shown.
                var result = await AdminStartEra5BackfillRequest.StartAdminEra5Backfill(
                    _serverConnection, SelectedBackfillArea, years, BackfillMonth, selectedDays);

                RunOnUIThread(() =>
                {
                    if (result.Success)
                        BackfillStatusText = $"Backfill complete. {result.DaysEnqueued} days enqueued for {description}.";
                    else
                        BackfillStatusText = "Backfill failed: " + result.ErrorMessage;
                });
            }
            catch (Exception ex)
            {
                RunOnUIThread(() => BackfillStatusText = "Error: " + ex.Message);
            }
            finally
            {
                IsBackfillRunning = false;
            }
        }

        #endregion
    }
}

/*
 * Loads task bus message rows for the admin list in pages of PageSize from a fetcher resolved from
 * the service provider, and appends them to Items. SetFilters must be called before any load,
 * because it creates both the fetcher and LoadMoreCommand. LoadMoreIfNeeded first decides whether
 * another page is due. It then holds a one-slot semaphore while it fetches a page, converts the
 * page's DTOs into rows and advances NextPageIndex. Reset clears the rows and paging state and
 * calls SetFilters again with the stored filters, so the next load starts again at page 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DalbeZo.Views.Admin.AdminTaskBusMessages;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System.Linq;

namespace DalbeZo.Views.Admin.AdminTaskBusMessages
{
    [SRDITransient]
    public class AdminTaskBusMessagesPager : ObservableObject
    {
        private IServiceProvider _serviceProvider;
        public AdminTaskBusMessagesPager(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _gate = new SemaphoreSlim(1, 1);
            PageSize = 50; // choose 20/50/100 based on row height & typical viewport
            Items = new ObservableCollection<TaskBusMessageRow>();
            _taskTypeFilters = new List<string>();
            _statusFilters = new List<string>();
            _keywordFilter = "";
        }

        public int PageSize { get; }
        public int NextPageIndex { get; private set; }
        /// <summary>
        /// Null until SetFilters runs. Until then, AvailableTaskTypes and AvailableStatuses return
        /// empty lists.
        /// </summary>
        private AdminTaskBusMessagesPageFetcher _fetcher;
        /// <summary>
        /// Lets only one fetch run at a time. Because NextPageIndex advances inside the gate, a
        /// call that waited fetches the following page rather than the same one.
        /// </summary>
        private readonly SemaphoreSlim _gate;
        private CancellationTokenSource? _cts;

        private bool _retrievedAllPages = false;

        private int _totalCount;
        public int TotalCount
        {
            get => _totalCount;
            private set => SetProperty(ref _totalCount, value);
        }

        public ObservableCollection<TaskBusMessageRow> Items { get; }

        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            private set => SetProperty(ref _isLoading, value);
        }

        public IAsyncRelayCommand LoadMoreCommand { get; set; }

        private List<string> _taskTypeFilters;
        private List<string> _statusFilters;
        private string _keywordFilter;

        public List<string> AvailableTaskTypes => _fetcher?.AvailableTaskTypes ?? new List<string>();
        public List<string> AvailableStatuses => _fetcher?.AvailableStatuses ?? new List<string>();

        /// <summary>
        /// Stores the filters for Reset, resolves a fetcher and hands it the same filters, then
        /// builds LoadMoreCommand. That command loads with the default threshold and without force.
        /// </summary>
        public void SetFilters(List<string> taskTypeFilters, List<string> statusFilters, string keywordFilter = "")
        {
            _taskTypeFilters = taskTypeFilters;
            _statusFilters = statusFilters;
            _keywordFilter = keywordFilter;
            _fetcher = _serviceProvider.GetRequiredService<AdminTaskBusMessagesPageFetcher>();
            _fetcher.SetFilters(taskTypeFilters, statusFilters, keywordFilter);
            LoadMoreCommand = new AsyncRelayCommand(() => LoadMoreIfNeeded());
        }

        /// <summary>
        /// Returns early while a load is running, after the last page has been retrieved, or when
        /// more than thresholdFromEnd rows are still unseen. Example with TotalCount 200 and
        /// threshold 20: at 100 rows, 120 &lt; 200, so nothing loads; at 180 rows, 200 is not below
        /// 200, so the next page is fetched. When TotalCount is 0 (not yet known) or force is set,
        /// the row check is skipped.
        /// </summary>
        public async Task LoadMoreIfNeeded(int thresholdFromEnd = 20, bool force = false)
        {
            if (IsLoading) return;
            if (_retrievedAllPages) return;
            if (!force && TotalCount != 0 && Items.Count + thresholdFromEnd < TotalCount) return;

            await _gate.WaitAsync();
            try
            {
                if (IsLoading) return; // another call finished while we waited
                IsLoading = true;

                // Optional: cancel outstanding request from previous call
                _cts?.Cancel();
                _cts = new CancellationTokenSource();

                var page = await _fetcher.FetchAsync(NextPageIndex, PageSize, _cts.Token);

                // First page unknown count -> set total count if unknown
                if (TotalCount == 0)
                {
                    // Only the first page's total is kept; later pages do not update it.
                    TotalCount = page.TotalCount;
                }

                // Append
                if (page.TotalCount < PageSize)
                {
                    _retrievedAllPages = true;
                }

                foreach (var dto in page.Items)
                {
                    var row = new TaskBusMessageRow
                    {
                        TaskID = dto.TaskID,
                        Topic = dto.Topic,
                        TaskType = dto.TaskType,
                        Status = dto.Status,
                        Priority = dto.Priority,
                        RequestTimeStamp = dto.RequestTimeStamp,
                        RequestTimeStampTicks = dto.RequestTimeStampTicks,
                        ErrorMessages = string.Join("; ", dto.ErrorMessages),
                    };

                    Items.Add(row);
                }

                NextPageIndex++;

                // After the first page loads, update filter dropdown values from the fetcher
                if (NextPageIndex == 1)
                {
                    // NextPageIndex equals 1 only right after the first page, so the filter lists
                    // are announced once for each fetcher.
                    OnPropertyChanged(nameof(AvailableTaskTypes));
                    OnPropertyChanged(nameof(AvailableStatuses));
                }
            }
            finally
            {
                IsLoading = false;
                _gate.Release();
            }
        }

        /// <summary>
        /// Does not fetch by itself; a load has to follow to refill Items.
        /// </summary>
        public void Reset()
        {
            _totalCount = 0;
            _retrievedAllPages = false;
            Items.Clear();
            NextPageIndex = 0;

            // Re-apply filters to create a new fetcher instance
            SetFilters(_taskTypeFilters, _statusFilters, _keywordFilter);
        }
    }
}

using System;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Admin
{
	/// <summary>
	/// Loads acceptance history one page of 40 at a time into Items, keeping one load running at
	/// once.
	/// </summary>
	[SRDITransient]
	public class UserEulaHistoryPager : ObservableObject
	{
		private readonly IServiceProvider _serviceProvider;
		private IPageFetcher<UserEulaHistoryDTO> _fetcher;
		private readonly SemaphoreSlim _gate;
		private CancellationTokenSource? _cts;
		private bool RetrievedAllPages; 

		public UserEulaHistoryPager(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
			_gate = new SemaphoreSlim(1, 1);
			PageSize = 40;
			Items = new System.Collections.ObjectModel.ObservableCollection<UserEulaHistoryViewModel>();
			_companyIDFilter = Guid.Empty;
			_userIDFilter = Guid.Empty;
			_contactIDFilter = Guid.Empty;
		}
		public int PageSize { get; }
		public int NextPageIndex { get; private set; }
		private int _totalCount;
		public int TotalCount
		{
			get => _totalCount; 
			private set => SetProperty(ref _totalCount, value);
		}
		public System.Collections.ObjectModel.ObservableCollection<UserEulaHistoryViewModel> Items { get; }
		private bool _isLoading;
		public bool IsLoading
		{
			get => _isLoading;
			private set => SetProperty(ref _isLoading, value);
		}
		public IAsyncRelayCommand LoadMoreHistoriesCommand { get; set;}

		private Guid _companyIDFilter, _userIDFilter, _contactIDFilter;

		/// <summary>
		/// This should be called to set the filter for the history to be retrieved
		/// </summary>
		/// <param name="companyIDFilter"></param>
		/// <param name="userIDFilter"></param>
		/// <param name="contactIDFilter"></param>
		public void SetFilters(Guid companyIDFilter, Guid userIDFilter, Guid contactIDFilter)
		{
			_companyIDFilter = companyIDFilter;
			_userIDFilter = userIDFilter;
			_contactIDFilter = contactIDFilter;
			var fetcher = _serviceProvider.GetRequiredService<GetAllUserEulaHistoryPageFetcher>();
			fetcher.SetFilters(companyIDFilter, userIDFilter, contactIDFilter);
			_fetcher = fetcher;
			LoadMoreHistoriesCommand = new AsyncRelayCommand(() => LoadMoreIfNeeded());
		}

		public async Task LoadMoreIfNeeded(int thresholdFromEnd = 20, bool force = false)
		{
			// Quick check without the lock; it is repeated under the gate below.
			if (IsLoading) return;                 // disable while running
			if (RetrievedAllPages) return; //If we already got all the pages we need then don't do it again

			// Loads when forced, when nothing is known yet, or when fewer than thresholdFromEnd
			// items remain unloaded, e.g. 25 + 20 >= 40.
			var needMore =
				force ||
				(TotalCount == 0) ||
				(Items.Count + thresholdFromEnd >= TotalCount);

			if (!needMore) return;

			await _gate.WaitAsync();
			try
			{
				// A second caller waiting on the gate sees the first load's result here.
				if (IsLoading) return;             // double-check under lock

				IsLoading = true;

				// cancel previous run (optional)
				_cts?.Cancel();
				var cts = new CancellationTokenSource();
				_cts = cts;

				var result = await _fetcher.FetchAsync(
					NextPageIndex, PageSize, cts.Token);

				// A Reset during the fetch discards this page.
				if (cts.IsCancellationRequested) return;

				// The total is taken from the first page only and kept until Reset.
				if (TotalCount == 0)
					TotalCount = result.TotalCount;

				// Compares the server total with the page size, so paging stops at once when the
				// total is under 40.
				if (result.TotalCount < PageSize) //If we got less than expected then we got all the pages we can for this type of search
					RetrievedAllPages = true;

				foreach (var item in result.Items)
				{
					var vm = _serviceProvider.GetRequiredService<UserEulaHistoryViewModel>();
					vm.LoadFromDTO(item);
					Items.Add(vm);
				}

				// Advances only after a successful fetch, so a failed page is retried next time.
				NextPageIndex++;
			}
			finally
			{
				IsLoading = false;
				_gate.Release();
			}
		}

		/// <summary>
		/// This resets the list. Use SetFilters to change the filters before it
		/// </summary>
		public void Reset()
		{
			_cts?.Cancel();
			// Sets the field directly, so no TotalCount change is raised.
			_totalCount = 0;
			RetrievedAllPages = false;
			Items.Clear();
			NextPageIndex = 0;
			// Builds a fresh fetcher and command with the current filters.
			SetFilters(_companyIDFilter, _userIDFilter, _contactIDFilter);
		}
	}

}

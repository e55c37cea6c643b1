using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
	/// <summary>
	/// Collection that loads user EULA history pages on-demand as items are accessed.
	/// </summary>
	[SRDITransient]
	public class GetAllUserEulaHistoryVirtualizingCollection : ObservableCollection<UserEulaHistoryDTO>
	{
		/// <summary>
		/// Never reassigned after construction; every page request goes through this connection.
		/// </summary>
		private MELLAREXServerConnection cab;

		private int _maxResultsPerPage;
		/// <summary>
		/// Upper bound on acceptance time for page 0, in DateTime ticks (100 ns units); later pages
		/// use the last item of the page before.
		/// </summary>
		private long _maxAcceptedDateUtcTicks;
		private Guid _companyIDFilter;
		private Guid _userIDFilter;
		private Guid _contactIDFilter;

		/// <summary>
		/// Keyed by absolute item index, not page number: with 100 per page, item 250 lives at key
		/// 250 and belongs to page 2.
		/// </summary>
		private readonly Dictionary<int, UserEulaHistoryDTO> _cache;
		/// <summary>
		/// Keyed by page number; an entry means a load is in flight, so a second request for the
		/// same page returns early.
		/// </summary>
		private readonly Dictionary<int, bool> _isLoadingPage;

		private bool _hasMorePages;
		/// <summary>
		/// Stays -1 until a short page reveals the end; -1 means the total is not yet known.
		/// </summary>
		private int _totalCount;

		/// <summary>
		/// synchronization object for thread-safe cache access
		/// </summary>
		private readonly object _lockObject;

		/// <summary>
		/// Incremented on each Reset so loads started earlier can tell that their results are stale.
		/// </summary>
		private int _generation;

		/// <summary>
		/// initializes virtualizing collection with server connection
		/// </summary>
		public GetAllUserEulaHistoryVirtualizingCollection(MELLAREXServerConnection serverConnection)
		{
			cab = serverConnection;
			_maxResultsPerPage = 100;
			// Taken once here and again on Reset, so every page of one browse shares the same
			// upper time bound.
			_maxAcceptedDateUtcTicks = DateTime.UtcNow.Ticks;
			_companyIDFilter = Guid.Empty;
			_userIDFilter = Guid.Empty;
			_contactIDFilter = Guid.Empty;

			_cache = new Dictionary<int, UserEulaHistoryDTO>();
			_isLoadingPage = new Dictionary<int, bool>();
			_hasMorePages = true;
			_totalCount = -1;
			_lockObject = new object();
		}


		/// <summary>
		/// Sets the filters for the collection.
		/// </summary>
		public void SetFilters(Guid companyIDFilter, Guid userIDFilter, Guid contactIDFilter)
		{
			_companyIDFilter = companyIDFilter;
			_userIDFilter = userIDFilter;
			_contactIDFilter = contactIDFilter;
			// The cache was filled under the old filters, so it must be dropped or stale rows
			// would mix with new ones.
			Reset();
		}

		/// <summary>
		/// resets the collection and clears cache
		/// </summary>
		public void Reset()
		{
			lock (_lockObject)
			{
				_cache.Clear();
				_isLoadingPage.Clear();
				_hasMorePages = true;
				_totalCount = -1;
				_generation++;
				// Refreshing the bound lets records accepted since the last reset appear on page
				// 0.
				_maxAcceptedDateUtcTicks = DateTime.UtcNow.Ticks;

				// clear base collection
				Clear();
			}

			// Raised after the lock is released so handlers that read the collection do not run
			// while the lock is held.
			OnPropertyChanged(new PropertyChangedEventArgs("Count"));
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Overrides SetItem to support virtualization - ensures collection is large enough.
		/// </summary>
		protected override void SetItem(int index, UserEulaHistoryDTO item)
		{
			// trigger load if needed to ensure collection is populated
			EnsureItemLoaded(index);

			// ensure base collection is large enough for this index
			EnsureCollectionSize(index + 1);

			// set the item
			base.SetItem(index, item);
		}

		/// <summary>
		/// Overrides InsertItem to support virtualization - ensures collection is large enough.
		/// </summary>
		protected override void InsertItem(int index, UserEulaHistoryDTO item)
		{
			// trigger load if needed to ensure collection is populated
			EnsureItemLoaded(index);

			// insert the item
			base.InsertItem(index, item);
		}

		/// <summary>
		/// ensures the base collection has at least the specified number of items,
		/// filling with placeholder entries if necessary
		/// </summary>
		private void EnsureCollectionSize(int requiredSize)
		{
			// Each Add raises its own change notification, so growing by n items raises n events.
			while (Count < requiredSize)
			{
				Add(new UserEulaHistoryDTO());
			}
		}

		/// <summary>
		/// gets the item at the specified index, loading pages on-demand
		/// </summary>
		public new UserEulaHistoryDTO this[int index]
		{
			get
			{
				// Starts a background load and does not wait; the first read of an unloaded index
				// gets a placeholder.
				EnsureItemLoaded(index);

				lock (_lockObject)
				{
					if (_cache.TryGetValue(index, out var item))
						return item;
				}

				// item not yet loaded - return placeholder
				return new UserEulaHistoryDTO();
			}
			set
			{
				UserEulaHistoryDTO oldValue;
				lock (_lockObject)
				{
					// Writes only to the cache; the base list is not changed by this setter.
					_cache.TryGetValue(index, out oldValue);
					_cache[index] = value;
				}
				OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(
					NotifyCollectionChangedAction.Replace, value, oldValue, index));
			}
		}

		/// <summary>
		/// ensures the item at the specified index is loaded, triggering page load if needed
		/// </summary>
		private void EnsureItemLoaded(int index)
		{
			// Negative indexes are ignored rather than mapped to a page.
			if (index < 0)
				return;

			// Integer division: index 199 with 100 per page is page 1, index 200 is page 2.
			int pageNumber = index / _maxResultsPerPage;

			// prevent duplicate page loads
			lock (_lockObject)
			{
				// Only the requested index is checked in the cache, so a page already partly
				// cached is not fetched again.
				if (_cache.ContainsKey(index) || _isLoadingPage.ContainsKey(pageNumber))
					return;

				// Marked before the task starts so a concurrent call for the same page sees it in
				// flight.
				_isLoadingPage[pageNumber] = true;
			}

			// load page asynchronously
			_ = Task.Run(async () => await LoadPageAsync(pageNumber));
		}

		/// <summary>
		/// loads a page of items and populates the cache and collection
		/// </summary>
		private async Task LoadPageAsync(int pageNumber)
		{
			try
			{
				int generation;
				lock (_lockObject)
				{
					generation = _generation;
				}
				// First absolute index of this page, for example page 3 starts at 300.
				int startIndex = pageNumber * _maxResultsPerPage;
				// The server pages by time, not offset, so page n needs the last timestamp of page
				// n-1.
				long timestampForPage = await GetTimestampForPage(pageNumber);

				var result = await cab.GetAllUserEulaHistory(
					timestampForPage,
					_maxResultsPerPage,
					_companyIDFilter,
					_userIDFilter,
					_contactIDFilter
				);

				// A null result, including a failed request, clears the in-flight flag so a
				// later access can try that page again.
				if (result?.UserEulaHistoryList != null)
				{
					var items = result.UserEulaHistoryList.ToList();

					// update cache and determine if more pages exist
					lock (_lockObject)
					{
						if (generation != _generation)
							return;

						for (int i = 0; i < items.Count; i++)
						{
							_cache[startIndex + i] = items[i];
						}

						// A short page, including an empty one, is taken as the last page and
						// fixes the total.
						if (items.Count < _maxResultsPerPage)
						{
							_hasMorePages = false;
							_totalCount = startIndex + items.Count;
						}

						// Cleared under the same lock as the cache writes, so no caller sees
						// neither the flag nor the data.
						_isLoadingPage.Remove(pageNumber);
					}

					await Task.Run(() =>
					{
						OnPropertyChanged(new PropertyChangedEventArgs("Count"));
						// Until the total is known, the list grows only to the end of this page,
						// for example 200 after page 1.
						EnsureCollectionSize(_totalCount >= 0 ? _totalCount : startIndex + items.Count);

						for (int i = 0; i < items.Count; i++)
						{
							int index = startIndex + i;
							// Guards the writes when the list was not grown this far.
							if (index < Count)
							{
								// Calls the base directly to skip the override, which would
								// trigger a load again.
								base.SetItem(index, items[i]);
							}
						}
					});
				}
				else
				{
					lock (_lockObject)
					{
						_isLoadingPage.Remove(pageNumber);
					}
				}
			}
			catch (Exception)
			{
				// Clearing the flag lets a later access try this page again.
				lock (_lockObject)
				{
					_isLoadingPage.Remove(pageNumber);
				}
			}
		}

		/// <summary>
		/// Returns the ticks to send as the upper bound for the given page.
		/// </summary>
		private async Task<long> GetTimestampForPage(int pageNumber)
		{
			if (pageNumber == 0)
				return _maxAcceptedDateUtcTicks;

			// Page 2 with 100 per page needs the item at index 199.
			int previousPageLastIndex = (pageNumber * _maxResultsPerPage) - 1;

			lock (_lockObject)
			{
				if (_cache.TryGetValue(previousPageLastIndex, out var lastItem))
					return lastItem.AcceptedDateUtcTicks - 1;
			}

			// Loads pages one after another back to a cached one; page 5 with nothing cached means
			// five requests in a row.
			await LoadPageAsync(pageNumber - 1);

			lock (_lockObject)
			{
				if (_cache.TryGetValue(previousPageLastIndex, out var lastItem))
					return lastItem.AcceptedDateUtcTicks - 1;
			}

			// Falls back to the page 0 bound when the earlier page could not be loaded, which
			// repeats page 0's rows.
			return _maxAcceptedDateUtcTicks;
		}

		/// <summary>
		/// returns an enumerator that iterates through the collection
		/// </summary>
		public new IEnumerator<UserEulaHistoryDTO> GetEnumerator()
		{
			// Declared with new, so it is used only when called through this type; the base
			// enumerator reads the base list directly.
			return new VirtualizingEnumerator(this);
		}

		/// <summary>
		/// enumerator that handles virtualization
		/// </summary>
		private class VirtualizingEnumerator : IEnumerator<UserEulaHistoryDTO>
		{
			private readonly GetAllUserEulaHistoryVirtualizingCollection _collection;
			private int _currentIndex = -1;

			public VirtualizingEnumerator(GetAllUserEulaHistoryVirtualizingCollection collection)
			{
				_collection = collection;
			}

			public UserEulaHistoryDTO Current { get; private set; }

			object IEnumerator.Current => Current;

			/// <summary>
			/// Goes through the indexer, so enumeration starts page loads and can yield
			/// placeholders.
			/// </summary>
			public bool MoveNext()
			{
				_currentIndex++;

				// Count is that of the base list, which grows as pages arrive, so one pass may
				// stop before the end.
				if (_currentIndex >= _collection.Count)
					return false;

				Current = _collection[_currentIndex];
				return true;
			}

			public void Reset()
			{
				_currentIndex = -1;
				Current = null;
			}

			public void Dispose()
			{
			}
		}
	}
}

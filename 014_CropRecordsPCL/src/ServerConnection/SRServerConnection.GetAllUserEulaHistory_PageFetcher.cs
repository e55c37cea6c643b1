/*
 * Pages through user EULA history by time rather than by offset. Each FetchAsync call sends the
 * stored tick limit and filters to GetAllUserEulaHistory, caches the page under its index, and
 * lowers the limit to just below the oldest acceptance time in that page. The query uses only the
 * stored limit, not pageIndex, so pages come back in sequence only when requested as 0, 1, 2 and
 * so on. SetFilters restarts the sequence by clearing the cache and resetting the limit to the
 * current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace CropRecordsPCL.ServerConnection
{
	/// <summary>
	/// Time-keyed pager: each fetch asks for records earlier than the oldest acceptance time seen
	/// so far.
	/// </summary>
	[SRDITransient]
	public class GetAllUserEulaHistoryPageFetcher : IPageFetcher<UserEulaHistoryDTO>
	{
		private MELLAREXServerConnection cae;

		private int maxResultsPerPage;

		private long _maxAcceptedDateUtcTicks;

		private Guid _companyIDFilter;

		private Guid _userIDFilter;

		private Guid _contactIDFilter;

		private Dictionary<int, PageResult<UserEulaHistoryDTO>> _pages;

		public GetAllUserEulaHistoryPageFetcher(MELLAREXServerConnection serverConnection)
		{
			cae = serverConnection;
			maxResultsPerPage = 100;
			_maxAcceptedDateUtcTicks = DateTime.UtcNow.Ticks;
			_companyIDFilter = Guid.Empty;
			_userIDFilter = Guid.Empty;
			_contactIDFilter = Guid.Empty;
			_pages = new Dictionary<int, PageResult<UserEulaHistoryDTO>>();
		}

		public void SetFilters(
			Guid companyIDFilter,
			Guid userIDFilter,
			Guid contactIDFilter
			)
		{
			_maxAcceptedDateUtcTicks = DateTime.UtcNow.Ticks;
			_pages.Clear();
			_companyIDFilter = companyIDFilter;
			_userIDFilter = userIDFilter;
			_contactIDFilter = contactIDFilter;
		}

		/// <summary>
		/// A page index that is already cached returns the stored page without a server call.
		/// </summary>
		public async Task<PageResult<UserEulaHistoryDTO>> FetchAsync(int pageIndex, int pageSize, CancellationToken ct)
		{
			// Return cached page if already fetched
			if (_pages.ContainsKey(pageIndex))
			{
				return _pages[pageIndex];
			}

			var result = await cae.GetAllUserEulaHistory(
				_maxAcceptedDateUtcTicks,
				pageSize,
				_companyIDFilter,
				_userIDFilter,
				_contactIDFilter
			);

			// Null and empty replies are not cached and leave the tick limit unchanged, so the
			// same index can be fetched again later.
			if (result?.UserEulaHistoryList == null)
			{
				return EmptyResult();
			}

			var items = result.UserEulaHistoryList.ToList();
			if (items.Count <= 0)
			{
				return EmptyResult();
			}

			// Track the oldest timestamp for subsequent queries
			var newestItem = items.Min(t => t.AcceptedDateUtcTicks);

			// TotalCount holds only this page's item count. Example: if the oldest item in the
			// page has ticks 5000, the limit becomes 4999 for the next fetch.
			var pageResult = new PageResult<UserEulaHistoryDTO>
			{
				Items = items,
				TotalCount = items.Count
			};

			// Cache this page
			_pages.Add(pageIndex, pageResult);

			// Update timestamp for next page fetch
			_maxAcceptedDateUtcTicks = newestItem - 1;

			return pageResult;
		}

		private PageResult<UserEulaHistoryDTO> EmptyResult()
		{
			return new PageResult<UserEulaHistoryDTO>
			{
				Items = Array.Empty<UserEulaHistoryDTO>(),
				TotalCount = 0
			};
		}
	}
}

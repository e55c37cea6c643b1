/*
 * Serves pages of task bus message summaries to callers of IPageFetcher by moving the server's
 * cursor forward and caching each page by its index. Each fetch sends the current filters plus the
 * cursor, then moves the cursor to the last message returned. Pages must therefore be requested in
 * order from zero, and a repeated index is answered from the cache. SetFilters restarts the cursor
 * at the current time, clears the cache and stores the new filters. Page zero also refreshes the
 * available task types and statuses.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    [SRDITransient]
    public class AdminTaskBusMessagesPageFetcher : IPageFetcher<AdminGetTaskBusMessagesResultMessageDTO>
    {
        private MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Timestamp ceiling and last task ID sent with the next request. Both move forward after
        /// each non-empty page.
        /// </summary>
        private long _cursorTimestampTicks;
        private Guid? _cursorLastTaskId;

        private List<string> _taskTypeFilters;
        private List<string> _statusFilters;
        private string _keywordFilter;

        /// <summary>
        /// Pages already fetched, keyed by page index. The cursor only moves forward, so an earlier
        /// page can be served again only from here.
        /// </summary>
        private readonly Dictionary<int, PageResult<AdminGetTaskBusMessagesResultMessageDTO>> _pages;

        public AdminTaskBusMessagesPageFetcher(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;

            _cursorTimestampTicks = DateTime.UtcNow.Ticks;
            _taskTypeFilters = new List<string>();
            _statusFilters = new List<string>();
            _keywordFilter = "";

            _pages = new Dictionary<int, PageResult<AdminGetTaskBusMessagesResultMessageDTO>>();

            AvailableTaskTypes = new List<string>();
            AvailableStatuses = new List<string>();
        }

        public List<string> AvailableTaskTypes { get; private set; }
        public List<string> AvailableStatuses { get; private set; }

        public void SetFilters(
            List<string> taskTypeFilters,
            List<string> statusFilters,
            string keywordFilter = "")
        {
            // Restarting the cursor at the current time lets messages created since the last reset
            // appear on the new first page.
            _cursorTimestampTicks = DateTime.UtcNow.Ticks;
            _cursorLastTaskId = null;

            // Cached pages were fetched under the old filters and cursor. Without clearing them,
            // they would be returned for the new query.
            _pages.Clear();

            _taskTypeFilters = taskTypeFilters;
            _statusFilters = statusFilters;
            _keywordFilter = keywordFilter;
        }

        public async Task<PageResult<AdminGetTaskBusMessagesResultMessageDTO>> FetchAsync(
            int pageIndex,
            int pageSize,
            CancellationToken ct)
        {
            if (_pages.TryGetValue(pageIndex, out var cached))
            {
                return cached;
            }

            // The request uses the cursor left by the last page fetched, not pageIndex. Asking for
            // page 2 right after page 0 therefore returns what page 1 would have held.
            var result = await _serverConnection.GetAdminTaskBusMessages(
              _taskTypeFilters,
              _statusFilters,
              _keywordFilter,
              pageSize,
              _cursorTimestampTicks,
              _cursorLastTaskId);

            if (result == null)
            {
                return EmptyResult();
            }

            // Filter choices are taken only from the first page, so later pages do not replace
            // them.
            if (pageIndex == 0)
            {
                AvailableTaskTypes = result.AvailableTaskTypes;
                AvailableStatuses = result.AvailableStatuses;
            }

            List<AdminGetTaskBusMessagesResultMessageDTO> emailAttempts = result.Messages;

            // An empty page is neither cached nor moves the cursor, so asking for the same index
            // again goes back to the server.
            if (emailAttempts.Count <= 0)
            {
                return EmptyResult();
            }

            // Example: if a page ends with a message at ticks 5000 and ID X, the next request asks
            // for messages up to 5000, continuing after X.
            var lastAttempt = emailAttempts[emailAttempts.Count - 1];
            _cursorTimestampTicks = lastAttempt.RequestTimeStampTicks;
            _cursorLastTaskId = lastAttempt.TaskID;

            // TotalCount is the number of items on this page only, not on the whole filtered set.
            PageResult<AdminGetTaskBusMessagesResultMessageDTO> cacheResult = new PageResult<AdminGetTaskBusMessagesResultMessageDTO>
            {
                Items = emailAttempts,
                TotalCount = emailAttempts.Count
            };

            // Add would throw on a duplicate index; the cache lookup at the top keeps sequential
            // calls from reaching it.
            _pages.Add(pageIndex, cacheResult);

            return cacheResult;
        }

        /// <summary>
        /// Returns a new empty page with a count of zero. It is never cached.
        /// </summary>
        private static PageResult<AdminGetTaskBusMessagesResultMessageDTO> EmptyResult()
        {
            PageResult<AdminGetTaskBusMessagesResultMessageDTO> results = new PageResult<AdminGetTaskBusMessagesResultMessageDTO>
            {
                Items = Array.Empty<AdminGetTaskBusMessagesResultMessageDTO>(),
                TotalCount = 0
            };

            return results;
        }
    }
}

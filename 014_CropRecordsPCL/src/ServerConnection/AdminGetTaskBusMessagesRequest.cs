/*
 * Requests one page of task bus messages, filtered by task type, status and keyword, using a
 * cursor instead of a page number. The page fetcher in this namespace passes the last message's
 * ticks and ID back in as the cursor for the next call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetTaskBusMessagesRequest
    {
        public static async Task<AdminGetTaskBusMessagesResultDTO> GetAdminTaskBusMessages(
            this MELLAREXServerConnection serverConnection,
            List<string> taskTypeFilters,
            List<string> statusFilters,
            string keywordFilter,
            int pageSize,
            long maxRequestTimestampTicks,
            Guid? lastTaskId = null)
        {
            AdminGetTaskBusMessagesRequestDTO requestDTO = new AdminGetTaskBusMessagesRequestDTO
            {
                TaskTypeFilters = taskTypeFilters,
                StatusFilters = statusFilters,
                KeywordFilter = keywordFilter,
                PageSize = pageSize,
                MaxRequestTimestampTicks = maxRequestTimestampTicks,
                LastTaskId = lastTaskId,
            };

            var result = await serverConnection.SimpleServerRequest
                <AdminGetTaskBusMessagesRequestDTO, AdminGetTaskBusMessagesResultDTO>(requestDTO).ConfigureAwait(false);

            // Failure returns an empty result, not null, so the Messages list and both
            // available-value lists are empty.
            if (!result.Success)
            {
                return new AdminGetTaskBusMessagesResultDTO();
            }

            return result.Result;
        }
    }
}

/*
 * Retrieves recently processed map requests through a parameterless call. The extension method
 * sends an empty request and returns a result holding a list of request entries, or null when
 * Success is false. Each entry ties a map request id to its field and farm ids and names and adds
 * a priority, a status and several times held as long values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexAdminGetRecentlyProcessedRequests
    {
        public static async Task<QualeVexAdminGetRecentlyProcessedRequestsResultDTO> GetQualeVexAdminRecentlyProcessedRequests(this MELLAREXServerConnection serverConnection)
        {
            var ExecutingRequest = new QualeVexAdminGetRecentlyProcessedRequestsRequestDTO()
            {
            };

            var ExecutingResult = await serverConnection.SimpleServerRequest<QualeVexAdminGetRecentlyProcessedRequestsRequestDTO, QualeVexAdminGetRecentlyProcessedRequestsResultDTO>(ExecutingRequest).ConfigureAwait(false);

            if (ExecutingResult.Success == false)
            {
                return null;
            }

            var ExecutingReturnResult = ExecutingResult.Result;

            return ExecutingReturnResult;
        }
    }

    public class QualeVexAdminGetRecentlyProcessedRequestsRequestDTO
    {

    }

    public class QualeVexAdminGetRecentlyProcessedRequestsResultDTO
    {
        public List<QualeVexAdminGetRecentlyProcessedRequestsResult_RequestDTO> Requests { get; set; } = new List<QualeVexAdminGetRecentlyProcessedRequestsResult_RequestDTO>();
    }

    public class QualeVexAdminGetRecentlyProcessedRequestsResult_RequestDTO
    {
        public Guid FieldID { get; set; } = Guid.Empty;
        public string FieldName { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;
        public string FarmName { get; set; } = "";
        public Guid QualeVexMapRequestID { get; set; } = Guid.Empty;
        /// <summary>
        /// The run time, request time and completion time are raw longs that all start at 0, so an
        /// entry that lacks one reads 0.
        /// </summary>
        public long LocalDateTimeToRunWaterModelsAt { get; set; } = 0;
        public long Priority { get; set; } = 0;
        public long RequestTimeStampTicks { get; set; } = 0;
        public long CompletedTimeStampTicks { get; set; } = 0;
        /// <summary>
        /// Status is free text, empty by default.
        /// </summary>
        public string Status { get; set; } = "";
    }
}

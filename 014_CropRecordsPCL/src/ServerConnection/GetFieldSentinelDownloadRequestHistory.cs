/*
 * Fetches the history of Sentinel download requests for one field of one farm. The extension
 * method packs both IDs into a request DTO, awaits SimpleServerRequest, and returns the result, or
 * null on failure. Each history item carries its own status, an optional workflow ID, raw results
 * text and an optional completion time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFieldSentinelDownloadRequestHistoryRequest
    {
        public static async Task<GetFieldSentinelDownloadRequestHistoryResultDTO?> GetFieldSentinelDownloadRequestHistory(this MELLAREXServerConnection serverConnection, Guid farmID, Guid fieldID)
        {
            var result = await serverConnection
                .SimpleServerRequest<GetFieldSentinelDownloadRequestHistoryRequestDTO, GetFieldSentinelDownloadRequestHistoryResultDTO>(
                    new GetFieldSentinelDownloadRequestHistoryRequestDTO
                    {
                        FarmID = farmID,
                        FieldID = fieldID
                    }
                ).ConfigureAwait(false);
            return result.Success ? result.Result : null;
        }
    }

    public class GetFieldSentinelDownloadRequestHistoryRequestDTO
    {
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }
    }

    public class GetFieldSentinelDownloadRequestHistoryResultDTO
    {
        /// <summary>
        /// Starts as an empty list, so a newly built result has Requests empty rather than null.
        /// </summary>
        public List<FieldSentinelDownloadRequestHistoryItemDTO> Requests { get; set; } = new();
    }

    public class FieldSentinelDownloadRequestHistoryItemDTO
    {
        public Guid FieldSentinelDownloadRequestId { get; set; }
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }
        public DateTime RequestTimeStamp { get; set; }
        /// <summary>
        /// Holds null until assigned, despite its non-nullable type.
        /// </summary>
        public string Status { get; set; } = null!;
        public string? TemporalWorkFlowID { get; set; }
        public string? Results { get; set; }      // JSON
        /// <summary>
        /// Nullable, unlike RequestTimeStamp, so an item can exist without a completion time.
        /// </summary>
        public DateTime? CompletedTimeStamp { get; set; }
    }
}

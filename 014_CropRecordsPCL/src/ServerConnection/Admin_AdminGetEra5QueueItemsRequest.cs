/*
 * Queries the ERA5 processing queue with optional filters and defines the item DTO it returns. All
 * four filters are nullable, so any combination can be left unset; they are copied as given into
 * the request and sent without cancellation. A failed call returns an empty Items list. Each item
 * records a message's node key, status, retry counters and the times it was created, made visible,
 * started and completed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetEra5QueueItemsRequest
    {
        public static async Task<AdminGetEra5QueueItemsResultDTO> GetAdminEra5QueueItems(
            this MELLAREXServerConnection serverConnection,
            string? status,
            string? areaOfInterest,
            int? year,
            int? month)
        {
            AdminGetEra5QueueItemsRequestDTO request = new AdminGetEra5QueueItemsRequestDTO
            {
                Status = status,
                AreaOfInterest = areaOfInterest,
                Year = year,
                Month = month
            };

            SRServerRequestResult<AdminGetEra5QueueItemsResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminGetEra5QueueItemsRequestDTO, AdminGetEra5QueueItemsResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminGetEra5QueueItemsResultDTO();
        }
    }

    public class AdminGetEra5QueueItemsRequestDTO
    {
        /// <summary>
        /// The value lists from GetAdminEra5QueueNodeKeyParts have the same types as these four
        /// filters.
        /// </summary>
        public string? Status { get; set; }
        public string? AreaOfInterest { get; set; }
        public int? Year { get; set; }
        public int? Month { get; set; }
    }

    public class AdminGetEra5QueueItemsResultDTO
    {
        public List<AdminEra5QueueItemDTO> Items { get; set; } = new List<AdminEra5QueueItemDTO>();
    }

    public class AdminEra5QueueItemDTO
    {
        public Guid MessageId { get; set; }
        public string Era5NodeKey { get; set; } = "";
        public string Status { get; set; } = "";
        public int TimeoutMinutes { get; set; }
        public int RetryCount { get; set; }
        public int MaxRetries { get; set; }
        public DateTime CreatedAt { get; set; }
        /// <summary>
        /// These three times are nullable while CreatedAt is not, so only these may be absent in a
        /// response.
        /// </summary>
        public DateTime? VisibleAt { get; set; }
        public DateTime? StartedAt { get; set; }
        public DateTime? CompletedAt { get; set; }
        public string ErrorMessage { get; set; }
    }
}

/*
 * Asks the server to retry one ERA5 queue item, identified by the MessageId of an
 * AdminEra5QueueItemDTO.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminRetryEra5QueueItemRequest
    {
        public static async Task<AdminRetryEra5QueueItemResultDTO> RetryAdminEra5QueueItem(
            this MELLAREXServerConnection serverConnection,
            Guid messageId)
        {
            AdminRetryEra5QueueItemRequestDTO request = new AdminRetryEra5QueueItemRequestDTO
            {
                MessageId = messageId
            };

            SRServerRequestResult<AdminRetryEra5QueueItemResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminRetryEra5QueueItemRequestDTO, AdminRetryEra5QueueItemResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            // A transport failure yields a new result with Success false and an empty
            // ErrorMessage; only a delivered reply can report Success true or a server error
            // message.
            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminRetryEra5QueueItemResultDTO();
        }
    }

    public class AdminRetryEra5QueueItemRequestDTO
    {
        public Guid MessageId { get; set; }
    }

    public class AdminRetryEra5QueueItemResultDTO
    {
        /// <summary>
        /// Server-side outcome, distinct from the transport-level Success checked in
        /// RetryAdminEra5QueueItem.
        /// </summary>
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}

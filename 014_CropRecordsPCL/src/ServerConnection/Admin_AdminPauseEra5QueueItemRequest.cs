/*
 * Asks the server to pause one ERA5 queue item, named by its message ID from the queue listing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminPauseEra5QueueItemRequest
    {
        public static async Task<AdminPauseEra5QueueItemResultDTO> PauseAdminEra5QueueItem(
            this MELLAREXServerConnection serverConnection,
            Guid messageId)
        {
            AdminPauseEra5QueueItemRequestDTO request = new AdminPauseEra5QueueItemRequestDTO
            {
                MessageId = messageId
            };

            SRServerRequestResult<AdminPauseEra5QueueItemResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminPauseEra5QueueItemRequestDTO, AdminPauseEra5QueueItemResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            // There are two levels of success here. The transport result decides whether the
            // server's reply is used; on a transport failure the new result has Success false and
            // an empty ErrorMessage, so the transport error text is not passed on, unlike in
            // StartAdminEra5Backfill.
            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminPauseEra5QueueItemResultDTO();
        }
    }

    public class AdminPauseEra5QueueItemRequestDTO
    {
        public Guid MessageId { get; set; }
    }

    public class AdminPauseEra5QueueItemResultDTO
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}

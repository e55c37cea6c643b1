/*
 * Issues an empty FarmSubscriptionsComplete request and returns its result with the Complete and
 * Errors flags, or null when the request does not succeed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class FarmSubscriptionsCompleteRequestDTO
    {
    }

    public class FarmSubscriptionsCompleteResultDTO
    {
        /// <summary>
        /// Complete and Errors are separate flags, so a caller may need to check both, since null
        /// only signals that the request failed.
        /// </summary>
        public bool Complete { get; set; }

        public bool Errors { get; set; }
    }

    public static class FarmSubscriptionsCompleteRequest
    {
        public static async Task<FarmSubscriptionsCompleteResultDTO?> SyncFarmSubscriptionsComplete(this MELLAREXServerConnection serverConnection)
        {
            var rqDTO = new FarmSubscriptionsCompleteRequestDTO();

            var rqResult = await serverConnection.SimpleServerRequest<FarmSubscriptionsCompleteRequestDTO, FarmSubscriptionsCompleteResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}

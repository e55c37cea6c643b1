/*
 * Asks for a reset queue sequence value through an empty request and returns the reply holding it
 * as a string, or null on failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class GetQueueSeqResetRequestDTO
    {
    }

    public class GetQueueSeqResetRequestResultDTO
    {
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string QueueSeq { get; set; } = "";
    }

    public static class GetQueueSeqResetRequest
    {
        public static async Task<GetQueueSeqResetRequestResultDTO?> GetQueueSeqReset(this MELLAREXServerConnection serverConnection)
        {
            var rqDTO = new GetQueueSeqResetRequestDTO();

            // Cannot be cancelled, because CancellationToken.None is passed.
            var rqResult = await serverConnection.SimpleServerRequest<GetQueueSeqResetRequestDTO, GetQueueSeqResetRequestResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}

/*
 * Fetches a batch of changes as strings. The caller passes a cap on the count and a queue sequence
 * position, both copied into the request DTO. The method returns the result, or null on failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class GetChanges2RequestDTO
    {
        public int MaxChanges { get; set; }

        /// <summary>
        /// Defaults to an empty string rather than null, so an unset position is still sent as
        /// text.
        /// </summary>
        public string QueueSeq { get; set; } = "";
    }

    public class GetChanges2ResultDTO
    {
        public bool Errors { get; set; }

        public List<string> Changes { get; set; } = new List<string>();
    }

    public static class GetChanges2Request
    {
        public static async Task<GetChanges2ResultDTO?> SyncGetChanges2(this MELLAREXServerConnection serverConnection, int maxChanges, string queueSeq)
        {
            var rqDTO = new GetChanges2RequestDTO();

            rqDTO.MaxChanges = maxChanges;
            rqDTO.QueueSeq = queueSeq;

            var rqResult = await serverConnection.SimpleServerRequest<GetChanges2RequestDTO, GetChanges2ResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}

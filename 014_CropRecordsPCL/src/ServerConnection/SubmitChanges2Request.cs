/*
 * Submits a list of change strings in one request. It returns a list of result strings with an
 * Errors flag, or null if the request fails.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class SubmitChanges2RequestDTO
    {
        public List<string> Changes { get; set; } = new List<string>();
    }

    public class SubmitChanges2ResultDTO
    {
        public bool Errors { get; set; }

        public List<string> ChangeResults { get; set; } = new List<string>();
    }

    public static class SubmitChanges2Request
    {
        public static async Task<SubmitChanges2ResultDTO?> SyncSubmitChanges2(this MELLAREXServerConnection serverConnection, List<string> changes)
        {
            var rqDTO = new SubmitChanges2RequestDTO();

            // Replaces the default empty list with the caller's own list.
            rqDTO.Changes = changes;

            // Waits for the reply with no way to cancel, since CancellationToken.None is passed.
            var rqResult = await serverConnection.SimpleServerRequest<SubmitChanges2RequestDTO, SubmitChanges2ResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}

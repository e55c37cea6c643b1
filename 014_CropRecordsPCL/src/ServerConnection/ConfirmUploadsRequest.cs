/*
 * Sends a list of confirmation strings through the connection's SimpleServerRequest and returns
 * the typed result, or null when the request reports no success. SyncConfirmUploads is the only
 * method, and the two DTO types give the call its request and result shapes. A non-null result can
 * still have Errors set, because it is passed back without being inspected.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class ConfirmUploadsRequestDTO
    {
        public List<string> Confirmations { get; set; } = new List<string>();
    }

    public class ConfirmUploadsResultDTO
    {
        public bool Errors { get; set; }

        public List<string> ChangeResults { get; set; } = new List<string>();
    }

    public static class ConfirmUploadsRequest
    {
        public static async Task<ConfirmUploadsResultDTO?> SyncConfirmUploads(this MELLAREXServerConnection serverConnection, List<string> confirmations)
        {
            var rqDTO = new ConfirmUploadsRequestDTO();

            // Replaces the default empty list with the caller's own list object, not a copy of it.
            rqDTO.Confirmations = confirmations;

            var rqResult = await serverConnection.SimpleServerRequest<ConfirmUploadsRequestDTO, ConfirmUploadsResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}

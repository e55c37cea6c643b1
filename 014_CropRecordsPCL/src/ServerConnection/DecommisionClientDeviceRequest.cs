/*
 * Sends a decommission request that carries no data and returns the result DTO on success, or null
 * otherwise.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class DecommisionClientDeviceRequestDTO
    {
    }

    public class DecommisionClientDeviceResultDTO
    {
        public bool Decommissioned { get; set; }

        public bool Errors { get; set; }
    }

    public static class DecommisionClientDeviceRequest
    {
        public static async Task<DecommisionClientDeviceResultDTO?> SyncDecommisionClientDevice(this MELLAREXServerConnection serverConnection)
        {
            var rqDTO = new DecommisionClientDeviceRequestDTO();

            // No cancellation token is taken, so the call runs until SimpleServerRequest finishes.
            var rqResult = await serverConnection.SimpleServerRequest<DecommisionClientDeviceRequestDTO, DecommisionClientDeviceResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            // Decommissioned and Errors are passed through unread.
            return rqResult.Result;
        }
    }
}

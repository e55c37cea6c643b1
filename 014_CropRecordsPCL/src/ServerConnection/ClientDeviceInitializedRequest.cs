/*
 * Notifies the server that this device is initialized: an empty request goes through the
 * connection's generic request helper, and the server's result DTO comes back, or null when the
 * request does not succeed.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class ClientDeviceInitializedRequest
    {
        /// <summary>
        /// Syncs with server that this device is initialized
        /// </summary>
        public static async Task<ClientDeviceInitializedResultDTO>
            SyncClientDeviceInitialized(this MELLAREXServerConnection serverConnection)
        {
            var request = new ClientDeviceInitializedRequestDTO();

            // CancellationToken.None is passed here, so callers cannot cancel this request.
            var result = await serverConnection.SimpleServerRequest<ClientDeviceInitializedRequestDTO, ClientDeviceInitializedResultDTO>(request, System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }
}

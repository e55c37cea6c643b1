/*
 * Sends an empty request and returns an empty result object on success. A non-null return only
 * tells the caller the request succeeded, and null means it failed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class RegisterClientDeviceRequest2RequestDTO
    {
    }

    /// <summary>
    /// Has no members, so the returned instance carries no data.
    /// </summary>
    public class RegisterClientDeviceRequest2ResultDTO
    {
    }

    public static class RegisterClientDeviceRequest2
    {
        public static async Task<RegisterClientDeviceRequest2ResultDTO?> SyncRegisterClientDevice2(this MELLAREXServerConnection serverConnection)
        {
            var rqDTO = new RegisterClientDeviceRequest2RequestDTO();

            var rqResult = await serverConnection.SimpleServerRequest<RegisterClientDeviceRequest2RequestDTO, RegisterClientDeviceRequest2ResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}

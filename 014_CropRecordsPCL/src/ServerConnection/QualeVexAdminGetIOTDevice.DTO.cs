/*
 * Requests the list of IoT devices from the server, sending an empty request DTO and returning the
 * reply, or null when Success is false. Each device entry is a QualeVexIOTDeviceDTO holding a
 * serial, a message count and a retrieval time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexAdminGetIOTDevices
    {
        public static async Task<QualeVexAdminGetIOTDevicesResultDTO> GetQualeVexIOTDevices(this MELLAREXServerConnection serverConnection)
        {
            var ExecutingRequest = new QualeVexAdminGetIOTDevicesRequestDTO();
            
            var ExecutingResult = await serverConnection.SimpleServerRequest<QualeVexAdminGetIOTDevicesRequestDTO, QualeVexAdminGetIOTDevicesResultDTO>(ExecutingRequest).ConfigureAwait(false);

            if (ExecutingResult.Success == false)
            {
                return null;
            }

            var ExecutingReturnResult = ExecutingResult.Result;

            return ExecutingReturnResult;
        }
    }

    public class QualeVexAdminGetIOTDevicesRequestDTO
    {
    }

    public class QualeVexAdminGetIOTDevicesResultDTO
    {
        /// <summary>
        /// Starts as an empty list so a constructed result can be enumerated without a null check.
        /// </summary>
        public List<QualeVexIOTDeviceDTO> Devices { get; set; } = new List<QualeVexIOTDeviceDTO>();
    }
}

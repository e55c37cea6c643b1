/*
 * Asks the server for the device depths of one depth type by wrapping the type in a request DTO.
 * It returns the result DTO, or null when the server request does not succeed.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetDeviceDepths
    {
        public static async Task<GetDeviceDepthsResultDto> GetQualeVexIotDepthsByTypAsync(this MELLAREXServerConnection serverConnection, QualeVexIOTDeviceDepthType type)
        {
            var req = new GetDeviceDepthsRequestDto
            {
                DeviceDepthType = type
            };

            var result = await serverConnection.SimpleServerRequest<GetDeviceDepthsRequestDto, GetDeviceDepthsResultDto>(req, System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;

        }
    }
}

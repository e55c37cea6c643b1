/*
 * Defines the device-depth request, which carries only a depth type, and a result that holds a
 * sequence of device depth DTOs.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection
{
    public class GetDeviceDepthsRequestDto
    {
        public QualeVexIOTDeviceDepthType DeviceDepthType { get; set; }
    }

    public class GetDeviceDepthsResultDto : BaseResultDTO<IEnumerable<QualeVexIOTDeviceDepthDto>>
    {
    }
}

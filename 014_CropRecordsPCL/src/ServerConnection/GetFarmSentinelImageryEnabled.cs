/*
 * Asks the server whether Sentinel imagery is enabled for one farm. It wraps the farm ID in a
 * request DTO and passes it through the connection's SimpleServerRequest.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFarmSentinelImageryEnabledRequest
    {
        public static async Task<GetFarmSentinelImageryEnabledResultDTO?> GetFarmSentinelImageryEnabled(this MELLAREXServerConnection serverConnection, Guid farmID)
        {
            var result = await serverConnection
                .SimpleServerRequest<GetFarmSentinelImageryEnabledRequestDTO, GetFarmSentinelImageryEnabledResultDTO>(
                new GetFarmSentinelImageryEnabledRequestDTO { FarmID = farmID}
                ).ConfigureAwait(false);

            // A failed request becomes null, so a caller can tell failure apart from a successful
            // reply whose Enabled is false.
            return result.Success ? result.Result : null;
        }
    }

    public class GetFarmSentinelImageryEnabledRequestDTO
    {
        public Guid FarmID { get; set; } = Guid.Empty;
        public GetFarmSentinelImageryEnabledRequestDTO()
        {
        }
    }

    public class GetFarmSentinelImageryEnabledResultDTO
    {
        public bool Enabled { get; set; }
        public GetFarmSentinelImageryEnabledResultDTO()
        {
        }
    }
}

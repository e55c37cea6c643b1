/*
 * Turns Sentinel imagery on or off for one farm and reports as a plain bool whether the change
 * succeeded.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class SetFarmSentinelImageryEnabledRequest
    {
        public static async Task<bool> SetFarmSentinelImageryEnabled(this MELLAREXServerConnection serverConnection, Guid farmID, bool enabled)
        {
            var result = await serverConnection
                .SimpleServerRequest<SetFarmSentinelImageryEnabledRequestDTO, SetFarmSentinelImageryEnabledResultDTO>(
                new SetFarmSentinelImageryEnabledRequestDTO { FarmID = farmID, Enabled = enabled }
                ).ConfigureAwait(false);

            // True only when the request succeeded and the reply's own Success is true. A null
            // Result counts as false, so false covers both a failed request and a refused change.
            return result.Success && (result.Result?.Success ?? false);
        }
    }

    public class SetFarmSentinelImageryEnabledRequestDTO
    {
        public Guid FarmID { get; set; } = Guid.Empty;
        public bool Enabled { get; set; }
    }

    public class SetFarmSentinelImageryEnabledResultDTO
    {
        public bool Success { get; set; }
    }
}

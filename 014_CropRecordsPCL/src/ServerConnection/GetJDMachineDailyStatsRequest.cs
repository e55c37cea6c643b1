/*
 * Sends an empty request DTO through SimpleServerRequest and returns the typed result, or null
 * when the call wrapper's Success is false.
 */
using CropRecordsPCL.Sync;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetJDMachineDailyStatsRequest
    {
        public static async Task<GetJDMachineDailyStatsResultDTO?> GetJDMachineDailyStats(this MELLAREXServerConnection serverConnection)
        {
            var ret = await serverConnection.SimpleServerRequest<GetJDMachineDailyStatsRequestDTO,GetJDMachineDailyStatsResultDTO>(new GetJDMachineDailyStatsRequestDTO()).ConfigureAwait(false);
            // Only the wrapper's Success is tested, so a result whose Errors flag is set still
            // reaches the caller unchanged.
            if(!ret.Success)
                return null;
            return ret.Result;
        }
    }

    public class GetJDMachineDailyStatsRequestDTO
    {
    }

    public class GetJDMachineDailyStatsResultDTO
    {
        public bool Errors { get; set; }
    }
}

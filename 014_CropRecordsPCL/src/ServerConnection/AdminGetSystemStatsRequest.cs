/*
 * Fetches system statistics for the current UTC calendar year and returns null when the server
 * request fails.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetSystemStatsResultDTO
    {
        public CropRecordsPCL.Sync.ServerSync_GetSystemStatsResult_V1? Result { get; set; }
    }

    public static class AdminGetSystemStatsRequest
    {
        public static async Task<AdminGetSystemStatsResultDTO?> GetAdminSystemStats(this MELLAREXServerConnection serverConnection)
        {
            // The year comes from the UTC clock at the moment of the call. Around New Year it can
            // differ from the local calendar year.
            AdminGetSystemStatsRequestDTO requestDTO = new AdminGetSystemStatsRequestDTO
            {
                Year = DateTime.UtcNow.Year,
            };

            var result = await serverConnection.SimpleServerRequest
                <AdminGetSystemStatsRequestDTO, AdminGetSystemStatsResultDTO>(requestDTO).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    public class AdminGetSystemStatsRequestDTO
    {
        /// <summary>
        /// The default also uses the current UTC year, so a DTO built without setting Year still
        /// targets this year.
        /// </summary>
        public int Year { get; set; } = DateTime.UtcNow.Year;
    }
}

/*
 * Starts an ERA5 backfill for a named area over one or more years, optionally narrowed to a month
 * and to days. The arguments go straight into the request, with month and days left null when
 * omitted, and the call runs without cancellation. Unlike the other admin requests here, a
 * transport failure copies the connection's ErrorMessage into the returned result, so callers can
 * show why it failed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminStartEra5BackfillRequest
    {
        public static async Task<AdminStartEra5BackfillResultDTO> StartAdminEra5Backfill(
            this MELLAREXServerConnection serverConnection,
            string areaOfInterestName,
            int[] years,
            int? month = null,
            int[]? days = null)
        {
            AdminStartEra5BackfillRequestDTO request = new AdminStartEra5BackfillRequestDTO
            {
                AreaOfInterestName = areaOfInterestName,
                Years = years,
                Month = month,
                Days = days
            };

            SRServerRequestResult<AdminStartEra5BackfillResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminStartEra5BackfillRequestDTO, AdminStartEra5BackfillResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            if (serverRequestResult.Success != true)
            {
                // On this path Success keeps its default of false and DaysEnqueued stays 0.
                return new AdminStartEra5BackfillResultDTO { ErrorMessage = serverRequestResult.ErrorMessage };
            }

            return serverRequestResult.Result;
        }
    }

    public class AdminStartEra5BackfillRequestDTO
    {
        public string AreaOfInterestName { get; set; } = "";
        public int[] Years { get; set; } = Array.Empty<int>();
        public int? Month { get; set; }
        public int[]? Days { get; set; }
    }

    public class AdminStartEra5BackfillResultDTO
    {
        public bool Success { get; set; }
        public int DaysEnqueued { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}

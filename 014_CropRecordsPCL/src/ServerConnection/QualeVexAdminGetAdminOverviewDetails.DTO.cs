/*
 * Fetches two counters from the server: map requests not yet processed and map requests processed
 * in the last day. The request DTO is empty, so the call carries no parameters, and a reply with
 * Success false returns null.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexAdminGetAdminOverviewDetails
    {
        public static async Task<QualeVexAdminGetAdminOverviewDetailsResultDTO> GetQualeVexAdminOverviewDetails(this MELLAREXServerConnection serverConnection)
        {
            var ExecutingRequest = new QualeVexAdminGetAdminOverviewDetailsRequestDTO()
            {
            };

            var ExecutingResult = await serverConnection.SimpleServerRequest<QualeVexAdminGetAdminOverviewDetailsRequestDTO, QualeVexAdminGetAdminOverviewDetailsResultDTO>(ExecutingRequest).ConfigureAwait(false);

            if (ExecutingResult.Success == false)
            {
                return null;
            }

            var ExecutingReturnResult = ExecutingResult.Result;

            return ExecutingReturnResult;
        }
    }

    public class QualeVexAdminGetAdminOverviewDetailsRequestDTO
    {
    }

    public class QualeVexAdminGetAdminOverviewDetailsResultDTO
    {
        /// <summary>
        /// A null return from the method is distinct from a reply whose counts are both 0.
        /// </summary>
        public long NumberOfUnProcessedMapRequests { get; set; }
        public long NumberOfMapRequestsProcessedInLastDay { get; set; }
    }
}

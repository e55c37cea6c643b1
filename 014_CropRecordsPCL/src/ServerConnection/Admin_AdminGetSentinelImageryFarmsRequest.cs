/*
 * Lists the farms registered for Sentinel imagery in one parameterless call. The empty request DTO
 * is sent without cancellation, and a failure returns an empty Farms list. Each farm entry gives
 * its ID, a disabled flag and a backfill start date; the ID is the farmId that
 * GetAdminSentinelImageryFields and GetAdminSentinelImageryBlocks take.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetSentinelImageryFarmsRequest
    {
        public static async Task<AdminGetSentinelImageryFarmsResultDTO> GetAdminSentinelImageryFarms(
            this MELLAREXServerConnection serverConnection)
        {
            AdminGetSentinelImageryFarmsRequestDTO request = new AdminGetSentinelImageryFarmsRequestDTO();

            SRServerRequestResult<AdminGetSentinelImageryFarmsResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminGetSentinelImageryFarmsRequestDTO, AdminGetSentinelImageryFarmsResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminGetSentinelImageryFarmsResultDTO();
        }
    }

    public class AdminGetSentinelImageryFarmsRequestDTO
    {
    }

    public class AdminGetSentinelImageryFarmsResultDTO
    {
        public List<AdminSentinelImageryFarmDTO> Farms { get; set; } = new List<AdminSentinelImageryFarmDTO>();
    }

    public class AdminSentinelImageryFarmDTO
    {
        public Guid FarmID { get; set; }
        public bool Disabled { get; set; }
        /// <summary>
        /// Not nullable, so an entry without a date holds default(DateTime).
        /// </summary>
        public DateTime BackfillStartDate { get; set; }
    }
}

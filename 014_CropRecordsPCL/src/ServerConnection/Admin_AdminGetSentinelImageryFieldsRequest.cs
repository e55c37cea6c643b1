/*
 * Lists the Sentinel imagery fields for one farm, each with its farm ID, field ID and a disabled
 * flag. The farm ID is the only request field. The call runs without cancellation and returns an
 * empty Fields list on failure.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetSentinelImageryFieldsRequest
    {
        public static async Task<AdminGetSentinelImageryFieldsResultDTO> GetAdminSentinelImageryFields(
            this MELLAREXServerConnection serverConnection, Guid farmId)
        {
            AdminGetSentinelImageryFieldsRequestDTO request = new AdminGetSentinelImageryFieldsRequestDTO
            {
                FarmID = farmId,
            };

            SRServerRequestResult<AdminGetSentinelImageryFieldsResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminGetSentinelImageryFieldsRequestDTO, AdminGetSentinelImageryFieldsResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminGetSentinelImageryFieldsResultDTO();
        }
    }

    public class AdminGetSentinelImageryFieldsRequestDTO
    {
        public Guid FarmID { get; set; }
    }

    public class AdminGetSentinelImageryFieldsResultDTO
    {
        public List<AdminSentinelImageryFieldDTO> Fields { get; set; } = new List<AdminSentinelImageryFieldDTO>();
    }

    public class AdminSentinelImageryFieldDTO
    {
        public Guid FarmID { get; set; }
        /// <summary>
        /// Together with FarmID, this is the pair that GetAdminSentinelImageryBlocks needs to list
        /// one field's blocks.
        /// </summary>
        public Guid FieldID { get; set; }
        /// <summary>
        /// A per-field flag, separate from the farm-level Disabled on AdminSentinelImageryFarmDTO.
        /// </summary>
        public bool Disabled { get; set; }
    }
}

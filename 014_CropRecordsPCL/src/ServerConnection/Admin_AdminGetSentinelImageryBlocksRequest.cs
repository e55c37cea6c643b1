/*
 * Lists the Sentinel imagery blocks recorded for one field of one farm.
 * GetAdminSentinelImageryBlocks puts both IDs in the request, sends it without cancellation, and
 * on failure returns an empty Blocks list. Each block is tied to a farm, a field and a task ID, is
 * dated by year, month and acquisition time, and carries a status string.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetSentinelImageryBlocksRequest
    {
        public static async Task<AdminGetSentinelImageryBlocksResultDTO> GetAdminSentinelImageryBlocks(
            this MELLAREXServerConnection serverConnection, Guid farmId, Guid fieldId)
        {
            AdminGetSentinelImageryBlocksRequestDTO request = new AdminGetSentinelImageryBlocksRequestDTO
            {
                FarmID = farmId,
                FieldID = fieldId,
            };

            SRServerRequestResult<AdminGetSentinelImageryBlocksResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminGetSentinelImageryBlocksRequestDTO, AdminGetSentinelImageryBlocksResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminGetSentinelImageryBlocksResultDTO();
        }
    }

    public class AdminGetSentinelImageryBlocksRequestDTO
    {
        /// <summary>
        /// No default is set, so an unset ID is sent as Guid.Empty.
        /// </summary>
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }
    }

    public class AdminGetSentinelImageryBlocksResultDTO
    {
        public List<AdminSentinelImageryBlockDTO> Blocks { get; set; } = new List<AdminSentinelImageryBlockDTO>();
    }

    public class AdminSentinelImageryBlockDTO
    {
        public Guid BlockID { get; set; }
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }
        public Guid TaskBusTaskID { get; set; }
        /// <summary>
        /// Year and Month are short here, unlike the int years used by the ERA5 requests.
        /// </summary>
        public short Year { get; set; }
        public short Month { get; set; }
        public DateTime AcquiredAt { get; set; }
        public string Status { get; set; } = string.Empty;
    }
}

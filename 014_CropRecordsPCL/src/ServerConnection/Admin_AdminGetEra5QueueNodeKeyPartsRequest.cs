/*
 * Fetches lists of areas of interest, years, months and statuses for the ERA5 queue in one
 * parameterless call. The request DTO has no fields, and a failure returns a result with all five
 * lists empty.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetEra5QueueNodeKeyPartsRequest
    {
        public static async Task<AdminGetEra5QueueNodeKeyPartsResultDTO> GetAdminEra5QueueNodeKeyParts(
            this MELLAREXServerConnection serverConnection)
        {
            AdminGetEra5QueueNodeKeyPartsRequestDTO request = new AdminGetEra5QueueNodeKeyPartsRequestDTO();

            SRServerRequestResult<AdminGetEra5QueueNodeKeyPartsResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminGetEra5QueueNodeKeyPartsRequestDTO, AdminGetEra5QueueNodeKeyPartsResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminGetEra5QueueNodeKeyPartsResultDTO();
        }
    }

    public class AdminGetEra5QueueNodeKeyPartsRequestDTO
    {
    }

    public class AdminGetEra5QueueNodeKeyPartsResultDTO
    {
        /// <summary>
        /// AreasOfInterest and Statuses match the string filters of GetAdminEra5QueueItems, and
        /// Years and Months match its int filters.
        /// </summary>
        public List<string> AreasOfInterest { get; set; } = new List<string>();
        public List<int> Years { get; set; } = new List<int>();
        public List<int> Months { get; set; } = new List<int>();
        public List<string> Statuses { get; set; } = new List<string>();
        /// <summary>
        /// A second area list, kept separate from AreasOfInterest; both are empty after a failed
        /// call.
        /// </summary>
        public List<string> AvailableAreasOfInterest { get; set; } = new List<string>();
    }
}

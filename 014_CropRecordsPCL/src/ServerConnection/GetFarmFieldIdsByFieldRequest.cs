/*
 * Sends a list of farm IDs to the server and gets back a Guid-to-Guid map of active field IDs. It
 * returns null when the request wrapper reports failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFarmFieldIdsByFieldRequest
    {
        public static async Task<GetFarmFieldIdsByFieldResultDTO?> GetActiveFieldIdsForFarmsByFields(this MELLAREXServerConnection serverConnection, List<Guid> farmIds)
        {
            var request = new GetFarmFieldIdsByFieldRequestDTO
            {
                FarmIds = farmIds
            };

            var result = await serverConnection.SimpleServerRequest<GetFarmFieldIdsByFieldRequestDTO, GetFarmFieldIdsByFieldResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }
    public class GetFarmFieldIdsByFieldRequestDTO
    {
        /// <summary>
        /// Marked required, so every object initializer for this DTO must set FarmIds or the code
        /// will not compile.
        /// </summary>
        public required List<Guid> FarmIds { get; set; }
    }
    public class GetFarmFieldIdsByFieldResultDTO : BaseResultDTO<Dictionary<Guid, Guid>>
    { }
}

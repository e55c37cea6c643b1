/*
 * Sends a list of farm IDs to the server and gets back a map from each Guid key to a list of
 * active field IDs. It returns null when the request wrapper reports failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFarmFieldIdsRequest
    {
        public static async Task<GetFarmFieldIdsResultDTO?> GetActiveFieldIdsForFarms(this MELLAREXServerConnection serverConnection, List<Guid> farmIds)
        {
            var request = new GetFarmFieldIdsRequestDTO
            {
                FarmIds = farmIds
            };

            var result = await serverConnection.SimpleServerRequest<GetFarmFieldIdsRequestDTO, GetFarmFieldIdsResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }
    public class GetFarmFieldIdsRequestDTO
    {
        /// <summary>
        /// Has no default, so it holds whatever list the caller passes, including null.
        /// </summary>
        public List<Guid> FarmIds { get; set; }
    }
    public class GetFarmFieldIdsResultDTO : BaseResultDTO<Dictionary<Guid, List<Guid>>>
    { }
}

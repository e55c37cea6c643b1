/*
 * Extension method that requests all stewardship management and crop planting records for one
 * farm, identified by its id, through a single server call that cannot be cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Sync.StewardshipReport;

namespace CropRecordsPCL.ServerConnection.StewardshipReport
{
    public static class GetAllStewardshipManagementAndCropPlantingsRequest
    {
        public static async Task<GetAllStewardshipManagementAndCropPlantingsResultDto> GetStewardshipManagementAndCropPlantings(this MELLAREXServerConnection serverConnection, Guid farmId)
        {
            var request = new GetAllStewardshipManagementAndCropPlantingsRequestDto
            {
                FarmId = farmId
            };

            var result = await serverConnection.SimpleServerRequest<GetAllStewardshipManagementAndCropPlantingsRequestDto, GetAllStewardshipManagementAndCropPlantingsResultDto>(request, CancellationToken.None).ConfigureAwait(false);

            // Null means the call failed; otherwise the decoded result for that farm is returned
            // unchanged.
            return !result.Success ? null : result.Result;
        }
    }
}

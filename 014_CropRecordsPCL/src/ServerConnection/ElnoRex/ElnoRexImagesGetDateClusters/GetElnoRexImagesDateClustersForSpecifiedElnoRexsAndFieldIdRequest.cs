/*
 * Builds a date-cluster request for one field and the given ElnoRex names. It sends the request
 * through the connection's SimpleServerRequest without a cancellation token. It then hands back
 * the result DTO, or null if the call failed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImagesGetDateClusters;

/// <summary>
/// Extension on MELLAREXServerConnection that asks for per-date image counts limited to the named
/// cameras on one field.
/// </summary>
public static class GetElnoRexImagesDateClustersForSpecifiedElnoRexsAndFieldIdRequest
{
    public static async Task<ElnoRexImagesGetDateClustersForSpecifiedElnoRexsResultDto?> GetElnoRexImagesDateClustersForSpecifiedElnoRexsAndFieldId(this MELLAREXServerConnection serverConnection, Guid fieldId, bool includeJunk, List<string> elnoRexNames)
    {
        ElnoRexImagesGetDateClustersForSpecifiedElnoRexsRequestDto request =
            new ElnoRexImagesGetDateClustersForSpecifiedElnoRexsRequestDto
            {
                FieldId = fieldId,
                IncludeJunk = includeJunk,
                ElnoRexNames = elnoRexNames
            };

        SRServerRequestResult<ElnoRexImagesGetDateClustersForSpecifiedElnoRexsResultDto> result =
            await serverConnection.SimpleServerRequest<ElnoRexImagesGetDateClustersForSpecifiedElnoRexsRequestDto, ElnoRexImagesGetDateClustersForSpecifiedElnoRexsResultDto>(request, CancellationToken.None).ConfigureAwait(false);

        // Success is checked before Result is read; when it is false, whatever Result held is
        // dropped and null is returned.
        return result.Success == false ? null : result.Result;
    }
}

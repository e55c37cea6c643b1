/*
 * Extension on MELLAREXServerConnection that fetches the date clusters for one field. It builds
 * the request from the field id and junk flag, sends it through SimpleServerRequest with
 * CancellationToken.None, and returns the result DTO, or null when the call reports failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImagesGetDateClusters;

public static class GetElnoRexImagesDateClustersForFieldIdRequest
{
    public static async Task<ElnoRexImagesGetDateClustersResultDto?> GetElnoRexImagesDateClustersForFieldId(this MELLAREXServerConnection serverConnection, Guid fieldId, bool includeJunk)
    {
        ElnoRexImagesGetDateClustersRequestDto request = new ElnoRexImagesGetDateClustersRequestDto
        {
            FieldId = fieldId,
            IncludeJunk = includeJunk
        };

        SRServerRequestResult<ElnoRexImagesGetDateClustersResultDto > result =
            await serverConnection.SimpleServerRequest<ElnoRexImagesGetDateClustersRequestDto , ElnoRexImagesGetDateClustersResultDto>(request, CancellationToken.None).ConfigureAwait(false);

        // A failed call and a successful reply with a null Result both come back as null.
        return result.Success == false ? null : result.Result;
    }
}

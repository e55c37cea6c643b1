/*
 * Requests numPaths speed-test download paths, sent without cancellation. It returns null when the
 * wrapper fails, and otherwise the result, whose own Success, Errors and ErrorMessage pass through
 * unchecked, so a non-null result can still describe a failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFileSyncSpeedTestDownloadPathsRequest
    {
        public async static Task<GetFileSyncSpeedTestDownloadPathsResultDTO> GetFileSyncSpeedTestDownloadPaths(this MELLAREXServerConnection serverConnection, int numPaths)
        {
            GetFileSyncSpeedTestDownloadPathsRequestDTO requestDto = new GetFileSyncSpeedTestDownloadPathsRequestDTO() { NumPaths = numPaths };

            SRServerRequestResult<GetFileSyncSpeedTestDownloadPathsResultDTO> result = await serverConnection.SimpleServerRequest<GetFileSyncSpeedTestDownloadPathsRequestDTO, GetFileSyncSpeedTestDownloadPathsResultDTO>(requestDto, CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}

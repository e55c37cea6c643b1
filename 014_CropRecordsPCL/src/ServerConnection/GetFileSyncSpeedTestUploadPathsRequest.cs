/*
 * Upload form of the speed-test path request. numPaths always overwrites the DTO's default of 1,
 * and the call cannot be cancelled. Null means the wrapper failed, while the result's own Success
 * and Errors go unchecked.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFileSyncSpeedTestUploadPathsRequest
    {
        public async static Task<GetFileSyncSpeedTestUploadPathsResultDTO> GetFileSyncSpeedTestUploadPaths(this MELLAREXServerConnection serverConnection, int numPaths)
        {
            GetFileSyncSpeedTestUploadPathsRequestDTO requestDto = new GetFileSyncSpeedTestUploadPathsRequestDTO() { NumPaths = numPaths };

            SRServerRequestResult<GetFileSyncSpeedTestUploadPathsResultDTO> result = await serverConnection.SimpleServerRequest<GetFileSyncSpeedTestUploadPathsRequestDTO, GetFileSyncSpeedTestUploadPathsResultDTO>(requestDto, CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}

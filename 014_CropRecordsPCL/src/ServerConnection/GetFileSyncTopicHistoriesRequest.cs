/*
 * Fetches the history of one topic from a timestamp. The topic ID, opTimeStamp and supportsLimits
 * go into a single request that the caller's token can cancel. A failed wrapper yields null, while
 * a returned result may still report Errors or carry a null HistoryFile.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFileSyncTopicHistoriesRequest
    {
        public async static Task<GetFileSyncTopicHistoriesResultDTO> GetFileSyncTopicHistories(this MELLAREXServerConnection serverConnection, Guid fileSyncTopicID, long opTimeStamp, bool supportsLimits, CancellationToken cancellationToken)
        {
            GetFileSyncTopicHistoriesRequestDTO requestDto = new GetFileSyncTopicHistoriesRequestDTO { FileSyncTopicID = fileSyncTopicID, OpTimeStamp = opTimeStamp, SupportsLimits = supportsLimits };

            SRServerRequestResult<GetFileSyncTopicHistoriesResultDTO> result = await serverConnection.SimpleServerRequest<GetFileSyncTopicHistoriesRequestDTO, GetFileSyncTopicHistoriesResultDTO>(requestDto, cancellationToken).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}

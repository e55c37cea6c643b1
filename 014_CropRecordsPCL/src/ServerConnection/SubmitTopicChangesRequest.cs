/*
 * Submits a batch of topic change requests in one call and places the caller's list into the
 * request as given. It returns null when the wrapper reports failure, and otherwise the result
 * with its own Success, Errors and result list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class SubmitTopicChangesRequest
    {
        public async static Task<SubmitTopicChangesResultDTO> SubmitTopicsChanges(this MELLAREXServerConnection serverConnection, List<Sync.FileSyncTopicChangeRequest_V1> changes, CancellationToken cancellationToken)
        {
            SubmitTopicChangesRequestDTO requestDto = new SubmitTopicChangesRequestDTO { Requests = changes };

            SRServerRequestResult<SubmitTopicChangesResultDTO> result = await serverConnection.SimpleServerRequest<SubmitTopicChangesRequestDTO, SubmitTopicChangesResultDTO>(requestDto, CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}

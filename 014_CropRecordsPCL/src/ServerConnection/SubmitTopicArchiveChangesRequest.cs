/*
 * Sends a batch of topic archive changes as one request with the caller's cancellation token. A
 * failed wrapper yields null, while a returned result carries its own Success, Errors, message and
 * result list, none of which this method inspects.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class SubmitTopicArchiveChangesRequest
    {
        public async static Task<SubmitTopicArchiveChangesResultDTO> FileSyncSubmitTopicArchiveChanges(this MELLAREXServerConnection serverConnection, List<Sync.FileSyncTopicArchiveChangeRequest_V1> requests, CancellationToken cancelToken)
        {
            SubmitTopicArchiveChangesRequestDTO requestDto = new SubmitTopicArchiveChangesRequestDTO { Requests = requests };

            SRServerRequestResult<SubmitTopicArchiveChangesResultDTO> result = await serverConnection.SimpleServerRequest<SubmitTopicArchiveChangesRequestDTO, SubmitTopicArchiveChangesResultDTO>(requestDto, cancelToken).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }
            return result.Result;
        }
    }
}

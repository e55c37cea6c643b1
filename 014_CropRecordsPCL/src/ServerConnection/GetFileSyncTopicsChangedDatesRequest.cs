/*
 * Asks when each listed topic last changed. The ID list is placed into the request as given, even
 * when it is empty, and the caller's token can cancel the call. The result comes back only when
 * the wrapper succeeds, and null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFileSyncTopicsChangedDatesRequest
    {
        public async static Task<GetFileSyncTopicsChangedDatesResultDTO> GetFileSyncTopicsChangedDates(this MELLAREXServerConnection serverConnection, List<Guid> fileSyncTopicIDs, CancellationToken cancellationToken)
        {
            GetFileSyncTopicsChangedDatesRequestDTO requestDto = new GetFileSyncTopicsChangedDatesRequestDTO { FileSyncTopicIDs = fileSyncTopicIDs };

            SRServerRequestResult<GetFileSyncTopicsChangedDatesResultDTO> result = await serverConnection.SimpleServerRequest<GetFileSyncTopicsChangedDatesRequestDTO, GetFileSyncTopicsChangedDatesResultDTO>(requestDto, cancellationToken).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}

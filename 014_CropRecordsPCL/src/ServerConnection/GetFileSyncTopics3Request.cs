/*
 * Lists file-sync topics for a device-types string and a list of topic types, passing both
 * straight into the request, and the caller's token can cancel it. A null topicTypesList replaces
 * the DTO's empty default, and null is returned only when the wrapper fails.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFileSyncTopics3Request
    {
        public async static Task<GetFileSyncTopics3ResultDTO> GetFileSyncTopics3(this MELLAREXServerConnection serverConnection, string deviceTypes, List<string> topicTypesList, CancellationToken cancellationToken)
        {
            GetFileSyncTopics3RequestDTO requestDto = new GetFileSyncTopics3RequestDTO { DeviceTypes = deviceTypes, TopicTypesList = topicTypesList };

            SRServerRequestResult<GetFileSyncTopics3ResultDTO> result = await serverConnection.SimpleServerRequest<GetFileSyncTopics3RequestDTO, GetFileSyncTopics3ResultDTO>(requestDto, cancellationToken).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}

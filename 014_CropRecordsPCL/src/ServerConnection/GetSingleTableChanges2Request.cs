/*
 * Fetches changes for one object type within a queue sequence range. The caller's count cap, start
 * position, upper bound and object type string are copied field by field into the request DTO. The
 * reply lists changes as strings, and a failed request gives null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class GetSingleTableChanges2RequestDTO
    {
        public int MaxChanges { get; set; }

        public string QueueSeq { get; set; } = "";

        /// <summary>
        /// The upper bound of the range is sent alongside QueueSeq. Both are plain strings, so this
        /// code does not check their order.
        /// </summary>
        public string MaxQueueSeq { get; set; } = "";

        public string ObjectType { get; set; } = "";
    }

    public class GetSingleTableChanges2ResultDTO
    {
        public bool Errors { get; set; }

        public List<string> Changes { get; set; } = new List<string>();
    }

    public static class GetSingleTableChanges2Request
    {
        public static async Task<GetSingleTableChanges2ResultDTO?> SyncGetSingleTableChanges2(this MELLAREXServerConnection serverConnection, int maxChanges, string queueSeq, string maxQueueSeq, string objectType)
        {
            var rqDTO = new GetSingleTableChanges2RequestDTO();

            rqDTO.MaxChanges = maxChanges;
            rqDTO.QueueSeq = queueSeq;
            rqDTO.MaxQueueSeq = maxQueueSeq;
            rqDTO.ObjectType = objectType;

            var rqResult = await serverConnection.SimpleServerRequest<GetSingleTableChanges2RequestDTO, GetSingleTableChanges2ResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}

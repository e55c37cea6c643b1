/*
 * One queued IoT message: a Guid id, message text and a retrieval time held as a long.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTQueueMessageDTO
    {
        public Guid QualeVexIOTQueueMessageId { get; set; }
        public string Message { get; set; }
        public long RetrievedTicks { get; set; }
    }
}

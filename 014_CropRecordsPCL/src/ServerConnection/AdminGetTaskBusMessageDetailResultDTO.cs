/*
 * Declares the task ID request and the detailed result for one task bus message. The message body,
 * its results and its completion triggers arrive as raw JSON strings rather than parsed objects,
 * so callers deserialize them as needed.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetTaskBusMessageDetailRequestDTO
    {
        public Guid TaskId { get; set; }
    }

    public class AdminGetTaskBusMessageDetailResultDTO
    {
        /// <summary>
        /// False on a default-constructed result, which is what the request helper's caller returns
        /// when the server call fails.
        /// </summary>
        public bool Found { get; set; }

        public Guid TaskId { get; set; }
        public long TaskVersion { get; set; }

        public string Topic { get; set; } = "";
        public string TaskType { get; set; } = "";
        public long Priority { get; set; }

        public string TaskBodyJson { get; set; } = "";
        public string TaskResultsJson { get; set; } = "";

        public string Status { get; set; } = "";
        public List<string> ErrorMessages { get; set; } = new List<string>();

        public Guid RequestServiceId { get; set; }
        public DateTime RequestTimeStamp { get; set; }
        /// <summary>
        /// The request time is also given as raw ticks, alongside the DateTime value.
        /// </summary>
        public long RequestTimeStampTicks { get; set; }
        public DateTime RequestServiceActiveTimeStamp { get; set; }

        public string CompletionTriggersJson { get; set; } = "";
    }
}

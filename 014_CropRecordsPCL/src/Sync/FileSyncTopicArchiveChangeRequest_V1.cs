/*
 * Archive or unarchive request for a topic path sent from the device client. It carries the topic,
 * the path, the previous history ID, an operation group and flags for archiving and auto-download.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    //As sent from the device client
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncTopicArchiveChangeRequest_V1
    {
        /// <summary>
        /// Each new instance gets a fresh Guid. When Json.NET deserializes, it runs this
        /// initializer first and then overwrites the value if the JSON supplies one.
        /// </summary>
        [JsonProperty]
        public Guid FileSyncTopicArchiveChangeID { get; set; } = Guid.NewGuid();

        [JsonProperty]
        public Guid FileSyncTopicID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string FilePath { get; set; } = "";

        /// <summary>
        /// Guid.Empty stays in place unless a previous history ID is set.
        /// </summary>
        [JsonProperty]
        public Guid PreviousHistoryID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid OpGroup { get; set; } = Guid.Empty;

        [JsonProperty]
        public bool Archived { get; set; }

        [JsonProperty]
        public bool AutoDownload { get; set; }
    }

}

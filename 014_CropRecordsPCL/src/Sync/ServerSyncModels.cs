/*
 * Data shapes for server sync replies and acknowledgements and for file-sync topic history, plus a
 * factory that turns history JSON text into its object. The reply and ack classes use OptIn
 * serialization, so only members marked [JsonProperty] are read or written. The history classes
 * carry no attribute, so every public property is.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Success, Errors and the other flags are independent booleans, each false unless the server
    /// sets it.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_CreateFarmResult_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public bool Errors { get; set; }

        [JsonProperty]
        public bool FarmAlreadyExists { get; set; }

        [JsonProperty]
        public bool AccessDenied { get; set; }

        [JsonProperty]
        public string FarmName { get; set; } = "";

        [JsonProperty]
        public System.Guid FarmID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class SyncAck2_V1
    {
        [JsonProperty] public string? QueueSeq { get; set; }
        [JsonProperty] public string? ObjectType { get; set; }
        [JsonProperty] public bool RequestsProcessing { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class SyncAck_V1
    {
        [JsonProperty] public string? QueueSeq { get; set; }
        [JsonProperty] public bool RequestsProcessing { get; set; }
    }

    public class FileSyncTopicHistoryFileEntry_V1
    {
        public bool Active { get; set; } = true;
        public string FileName { get; set; } = "";
        public string Path { get; set; }  = "";
        public string SHA1 { get; set; } = "";
        public long FileSize { get; set; } = 0;
        public bool IsDirectory { get; set; } = false;
        /// <summary>
        /// Each new entry stamps the current UTC tick count into these three times. A deserialized
        /// entry whose JSON omits one of them keeps the time the object was constructed rather than
        /// zero.
        /// </summary>
        public long DateChanged { get; set; } = System.DateTime.UtcNow.Ticks;
        public long DateCreated { get; set; } = System.DateTime.UtcNow.Ticks;
        public long OpDate { get; set; } = System.DateTime.UtcNow.Ticks;
        public System.Guid OpGroup { get; set; } = System.Guid.Empty;
        public string By { get; set; } = "";
        public System.Guid ContactID { get; set; } = System.Guid.Empty;
        public System.Guid FileSyncTopicHistoryID { get; set; } = System.Guid.Empty;
        public string Op { get; set; } = "";
        public System.Guid PrevID { get; set; } = System.Guid.Empty;
    }

    public class FileSyncTopicHistoryFile_V1
    {
        public System.Guid FileSyncTopicID { get; set; } = System.Guid.Empty;
        public bool LimitedRows { get; set; } = false;
        public long MaxOpTimeStamp { get; set; } = 0;
        /// <summary>
        /// Starts empty, so a reply without Entries leaves an empty list.
        /// </summary>
        public System.Collections.Generic.List<FileSyncTopicHistoryFileEntry_V1> Entries { get; set; } = new System.Collections.Generic.List<FileSyncTopicHistoryFileEntry_V1>();
    }

    public static class FileSyncTopicHistoryFile_V1_Factory
    {
        /// <summary>
        /// Throws on malformed JSON, and returns null when the text is the JSON literal null.
        /// </summary>
        public static FileSyncTopicHistoryFile_V1? GetObject(string JSONData)
        {
            FileSyncTopicHistoryFile_V1? result = null;
            result = JsonConvert.DeserializeObject<FileSyncTopicHistoryFile_V1>(JSONData);

            return result;
        }
    }
}

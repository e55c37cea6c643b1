/*
 * Request for a single file download, naming the file by ID and byte size. There is also a plain
 * companion type with an AlreadyExists flag.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncFileDownloadRequest_V1
    {
        [JsonProperty]
        public long FileSize { get; set; }

        [JsonProperty]
        public string FileSyncFileID { get; set; } = "";
    }

    /// <summary>
    /// Has no JSON attributes, unlike the request type above; AlreadyExists starts false.
    /// </summary>
    public class FileSyncFileIDAndSize
    {
        public long FileSize { get; set; }

        public bool AlreadyExists { get; set; }

        public string FileSyncFileID { get; set; } = "";
    }
}

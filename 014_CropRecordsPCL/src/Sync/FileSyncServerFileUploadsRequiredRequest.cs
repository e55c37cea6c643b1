/*
 * Request listing files, each by ID and size, for the server to say which ones it needs uploaded.
 * Only [JsonProperty] members reach the JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncFileUploadsRequiredRequest_V1
    {
        [JsonProperty]
        public List<FileSyncFileUploadsRequiredRequestRow_V1> FileList { get; set; } = new List<FileSyncFileUploadsRequiredRequestRow_V1>();
    }

    /// <summary>
    /// FileSize is a long, so sizes above 2 GB fit without overflow.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncFileUploadsRequiredRequestRow_V1
    {
        [JsonProperty]
        public long FileSize { get; set; }

        [JsonProperty]
        public string FileSyncFileID { get; set; } = "";
    }
}

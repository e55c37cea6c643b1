/*
 * Server-file-ID version of the uploads-required request. Each row carries a size and a
 * FileSyncServerFileID.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncServerFileUploadsRequiredRequest_V1
    {
        [JsonProperty]
        public List<FileSyncServerFileUploadsRequiredRequestRow_V1> FileList { get; set; } = new List<FileSyncServerFileUploadsRequiredRequestRow_V1>();
    }

    /// <summary>
    /// The property is named FileSyncServerFileID, so JSON written with FileSyncFileID does not
    /// bind to it.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncServerFileUploadsRequiredRequestRow_V1
    {
        [JsonProperty]
        public long FileSize { get; set; }

        [JsonProperty]
        public string FileSyncServerFileID { get; set; } = "";
    }
}

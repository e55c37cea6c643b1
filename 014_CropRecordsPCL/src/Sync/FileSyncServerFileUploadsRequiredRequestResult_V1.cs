/*
 * Server-file-ID version of the uploads-required reply. It has the same row shape as the
 * FileSyncFileID version but keys each row by FileSyncServerFileID, so the two JSON formats are
 * not interchangeable.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncServerFileUploadsRequiredRequestResult_V1
    {
        [JsonProperty]
        public List<FileSyncServerFileUploadsRequiredRequestResultRow_V1> FileList { get; set; } = new List<FileSyncServerFileUploadsRequiredRequestResultRow_V1>();
    }

    /// <summary>
    /// A row missing from the JSON leaves both flags false and the ID empty.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncServerFileUploadsRequiredRequestResultRow_V1
    {
        //Dto object
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public bool AlreadyExists { get; set; }

        [JsonProperty]
        public string FileSyncServerFileID { get; set; } = "";
    }
}

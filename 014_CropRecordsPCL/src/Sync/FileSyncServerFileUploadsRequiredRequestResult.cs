/*
 * Reply to the uploads-required request, with one row per file ID. Each row has separate Success
 * and AlreadyExists flags, and both default to false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncFileUploadsRequiredRequestResult_V1
    {
        [JsonProperty]
        public List<FileSyncFileUploadsRequiredRequestResultRow_V1> FileList { get; set; } = new List<FileSyncFileUploadsRequiredRequestResultRow_V1>();
    }

    /// <summary>
    /// Both flags are kept per row. A row can report a failed call or a file the server already
    /// holds, apart from the success of the whole list.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncFileUploadsRequiredRequestResultRow_V1
    {
        //Dto object
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public bool AlreadyExists { get; set; }

        [JsonProperty]
        public string FileSyncFileID { get; set; } = "";
    }
}

/*
 * Request body for asking which files are available, with one row per file ID and its size in
 * bytes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncServerFileAvailabilityRequest_V1
    {
        [JsonProperty]
        public List<FileSyncServerFileAvailabilityRequestRow_V1> FileList { get; set; } = new List<FileSyncServerFileAvailabilityRequestRow_V1>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncServerFileAvailabilityRequestRow_V1
    {
        [JsonProperty]
        public long FileSize { get; set; }

        [JsonProperty]
        public string FileSyncServerFileID { get; set; } = "";
    }

    /// <summary>
    /// Carries no JSON attributes. It holds the request row's two fields plus the reply's Available
    /// flag, so one object can carry both sides for a file ID.
    /// </summary>
    public class FileSyncServerFileIDAndAvailability
    {
        public long FileSize { get; set; }

        public bool Available { get; set; }

        public string FileSyncServerFileID { get; set; } = "";
    }
}

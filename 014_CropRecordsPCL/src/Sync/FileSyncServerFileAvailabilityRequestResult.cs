/*
 * Server reply to a file availability query: a success flag plus one row per file ID saying
 * whether the server holds that file. Opt-in mode means only members marked [JsonProperty] are
 * serialized.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncServerFileAvailabilityRequestResult_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        /// <summary>
        /// Starts as an empty list, so a reply whose JSON leaves out FileList still enumerates as
        /// zero rows instead of throwing on null.
        /// </summary>
        [JsonProperty]
        public List<FileSyncServerFileAvailabilityRequestResultRow_V1> FileList { get; set; } = new List<FileSyncServerFileAvailabilityRequestResultRow_V1>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncServerFileAvailabilityRequestResultRow_V1
    {
        [JsonProperty]
        public bool Available { get; set; }

        [JsonProperty]
        public string FileSyncServerFileID { get; set; } = "";
    }
}

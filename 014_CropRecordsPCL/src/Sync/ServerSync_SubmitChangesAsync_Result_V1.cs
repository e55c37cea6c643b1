/*
 * Result of submitting changes: separate success and failure flags plus a list of per-change
 * result strings, which starts empty rather than null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_SubmitChangesAsync_Result_V1
    {


        [JsonProperty]
        public bool Succeeded { get; set; }
        [JsonProperty]
        public bool Failed { get; set; }
        [JsonProperty]
        public List<string> ChangeResults { get; set; } = new List<string>();

    }
}

/*
 * Opt-in JSON result whose single serialized member is a success flag, initially false.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Admin_AddLorbeBexes_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
    }
}

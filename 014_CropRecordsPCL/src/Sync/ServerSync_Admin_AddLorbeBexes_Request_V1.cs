/*
 * Opt-in JSON request carrying one count, QuantityToAdd, which defaults to zero.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Admin_AddLorbeBexes_Request_V1
    {
        [JsonProperty]
        public int QuantityToAdd { get; set; } = 0;
    }
}

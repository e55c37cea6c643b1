/*
 * Opt-in JSON edit request: only the three [JsonProperty] members are serialized, a name, an
 * owning company ID and notes, each starting with a non-null default.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Admin_EditLorbeBex_Request_V1
    {
        [JsonProperty]
        public string LorbeBexName { get; set; } = "";

        [JsonProperty]
        public Guid OwnedByCompanyID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string Notes { get; set; } = "EB07C337-A6C2-4453-9993-848E3E3F7C66";
    }
}

/*
 * Request carrying a company Guid and a farm Guid, the JD org, farm and field string IDs, and a
 * NewFieldID Guid. Every Guid defaults to Guid.Empty and every string to empty.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_SetJDOrgFarmFieldSettings_Request_V1
    {
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string JDOrgID { get; set; } = "";
        [JsonProperty]
        public string JDFarmID { get; set; } = "";
        [JsonProperty]
        public string JDFieldID { get; set; } = "";
        [JsonProperty]
        public Guid NewFieldID { get; set; } = Guid.Empty;
    }
}

/*
 * Farm-level settings request with CompanyID, the JD org and farm string IDs, and a NewFarmID
 * Guid, each empty until set.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_SetJDOrgFarmSettings_Request_V1
    {
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string JDOrgID { get; set; } = "";
        [JsonProperty]
        public string JDFarmID { get; set; } = "";
        [JsonProperty]
        public Guid NewFarmID { get; set; } = Guid.Empty;
    }
}

/*
 * Org-level settings request with CompanyID, a JDOrgID string and a NewCompanyID Guid, all empty
 * until set.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_SetJDOrgSettings_Request_V1
    {
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string JDOrgID { get; set; } = "";
        [JsonProperty]
        public Guid NewCompanyID { get; set; } = Guid.Empty;
    }
}

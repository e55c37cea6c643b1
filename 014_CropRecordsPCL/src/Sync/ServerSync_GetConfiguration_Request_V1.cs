/*
 * Configuration request and result for a company's external organization sync. The request sets
 * the company, whether to refresh and whether to auto-assign fields; the result returns
 * organizations and company entries with a status.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetConfiguration_Request_V1
    {
        //DTO object
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// Defaults to true, so a request that omits this member asks for a refresh.
        /// </summary>
        [JsonProperty]
        public bool RefreshData { get; set; } = true;

        /// <summary>
        /// Defaults to false, so auto-assignment happens only when it is set.
        /// </summary>
        [JsonProperty]
        public bool AutoAssignOrgFarmFields { get; set; }
    }


    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetConfiguration_Result_V1
    {
        //DTO object
        [JsonProperty]
        public bool Success { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        [JsonProperty]
        public List<ServerSync_JohnDeere_GetConfiguration_Organization_Result_V1> Organizations { get; set; } = new List<ServerSync_JohnDeere_GetConfiguration_Organization_Result_V1>();
        /// <summary>
        /// A public field, not a property. Because it carries [JsonProperty], opt-in serialization
        /// still includes it.
        /// </summary>
        [JsonProperty]
        public List<ServerSync_JohnDeere_GetConfiguration_CropRecordsCompany_Result_V1> CropRecordsCompanies = new List<ServerSync_JohnDeere_GetConfiguration_CropRecordsCompany_Result_V1>();
    }
}

/*
 * Org settings reply giving the company ID and name, success and error fields, and two farm lists,
 * one of configuration farm entries and one of CropRecordsFarm entries.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_SetJDOrgSettings_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string CompanyName { get; set; } = "";
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        /// <summary>
        /// Farms and CRFarms are public fields, not properties; OptIn still serializes them because
        /// they carry [JsonProperty].
        /// </summary>
        [JsonProperty]
        public List<ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1> Farms = new List<ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1>();
        [JsonProperty]
        public List<ServerSync_JohnDeere_GetConfiguration_CropRecordsFarm_Result_V1> CRFarms = new List<ServerSync_JohnDeere_GetConfiguration_CropRecordsFarm_Result_V1>();
    }
}

/*
 * Reply shape for the organizations lookup: a success flag, the echoed CompanyID, an error text
 * and a list of organization entries, each holding string IDs, a name, a type and a membership
 * flag.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetOrganizations_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        /// <summary>
        /// Starts as an empty list, so it is not null unless the JSON carries an explicit null.
        /// </summary>
        [JsonProperty]
        public List<ServerSync_JohnDeere_GetOrganizations_Organization_Result_V1> Organizations { get; set; } = new List<ServerSync_JohnDeere_GetOrganizations_Organization_Result_V1>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetOrganizations_Organization_Result_V1
    {
        [JsonProperty]
        public string OrgID { get; set; } = "";
        [JsonProperty]
        public string Name { get; set; } = "";
        [JsonProperty]
        public string Type { get; set; } = "";
        /// <summary>
        /// Defaults to true, so an entry whose JSON lacks Member counts as a member.
        /// </summary>
        [JsonProperty]
        public bool Member { get; set; } = true;
    }
}

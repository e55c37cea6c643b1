/*
 * Request to remove standard maps, naming the target by local Guid IDs and by JD string IDs at
 * company, org, farm and field level.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_RemoveStandardMaps_Request_V1
    {
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Sent together with the Fields list; Fields starts empty rather than null, so an unfilled
        /// request sends an empty array.
        /// </summary>
        [JsonProperty]
        public bool AllFields { get; set; } = false;
        [JsonProperty]
        public string JDOrgID { get; set; } = "";
        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string JDFarmID { get; set; } = "";
        [JsonProperty]
        public List<ServerSync_JohnDeere_RemoveStandardMaps_Field_Request_V1> Fields { get; set; } = new List<ServerSync_JohnDeere_RemoveStandardMaps_Field_Request_V1>();
    }
}

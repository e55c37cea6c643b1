/*
 * Request to upload standard maps, naming the target by local Guid IDs and by JD string IDs at
 * company, org, farm and field level.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_UploadStandardMaps_Request_V1
    {
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// AllFields and the Fields list are sent together; Fields starts empty, so an unfilled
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
        public List<ServerSync_JohnDeere_UploadStandardMaps_Field_Request_V1> Fields { get; set; } = new List<ServerSync_JohnDeere_UploadStandardMaps_Field_Request_V1>();
    }
}

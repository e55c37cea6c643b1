/*
 * Request and reply shapes for editing a farm company, using opt-in JSON. The reply repeats the
 * request field for field, so the caller can read back the stored name, ID and VRExpiry.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync 
{
    //START ServerSync_FarmManagement_EditFarmCompany
    [JsonObject(MemberSerialization.OptIn)] 
    public class ServerSync_FarmManagement_EditFarmCompany_Request_V1
    {
        [JsonProperty] 
        public string CompanyName { get; set; } = "";
        [JsonProperty]          
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// A long that defaults to 0 when it is not set.
        /// </summary>
        [JsonProperty] 
        public long VRExpiry { get; set; }
    }
        
    [JsonObject(MemberSerialization.OptIn)] 
    public class ServerSync_FarmManagement_EditFarmCompany_Result_V1
    {
        [JsonProperty] 
        public string CompanyName { get; set; } = "";
        [JsonProperty] 
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty] 
        public long VRExpiry { get; set; }
    }
}

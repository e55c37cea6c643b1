/*
 * Farm settings reply wrapping one configuration farm entry plus success and error fields; Farm
 * starts as a new instance rather than null.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_SetJDOrgFarmSettings_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        [JsonProperty]
        public ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1 Farm { get; set; } = new ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1();
    }
}

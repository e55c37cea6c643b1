/*
 * Result that holds one client device error log: its ID, its upload time as a long tick count, a
 * description and the full log text. The strings default to empty rather than null.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetClientDeviceErrorLog_Result_V1
    {
        [JsonProperty]
        public System.Guid ClientDeviceErrorLogID { get; set; } = Guid.Empty;
        [JsonProperty]
        public long UploadDateTicks { get; set; }
        [JsonProperty]
        public string Description { get; set; } = "";
        [JsonProperty]
        public string LogFileText { get; set; } = "";
    }
}

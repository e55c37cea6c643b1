/*
 * Result for one file-sync error log, with the same shape as the plain error log result: ID,
 * upload ticks, description and full log text. The strings default to empty.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetClientDeviceFileSyncErrorLog_Result_V1
    {
        [JsonProperty]
        public System.Guid ClientDeviceFileSyncErrorLogID { get; set; } = Guid.Empty;
        [JsonProperty]
        public long UploadDateTicks { get; set; }
        [JsonProperty]
        public string Description { get; set; } = "";
        [JsonProperty]
        public string LogFileText { get; set; } = "";
    }
}

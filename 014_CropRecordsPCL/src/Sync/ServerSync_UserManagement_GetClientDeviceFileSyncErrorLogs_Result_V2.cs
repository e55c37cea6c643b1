/*
 * Result that lists a client device's file-sync error logs as summary rows. Each row has an ID,
 * upload ticks, a description, and LogFileLength in place of the log text. Defaults come from
 * property initializers, and the list starts empty so rows can be added without a null check.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetClientDeviceFileSyncErrorLogs_Result_V1
    {
        [JsonProperty]
        public List<ServerSync_UserManagement_GetClientDeviceFileSyncErrorLogs_Result_Log_V1> Logs { get; set; } = new List<ServerSync_UserManagement_GetClientDeviceFileSyncErrorLogs_Result_Log_V1>();

    }



    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetClientDeviceFileSyncErrorLogs_Result_Log_V1
    {
        [JsonProperty]
        public System.Guid ClientDeviceFileSyncErrorLogID { get; set; } = Guid.Empty;

        [JsonProperty]
        public long UploadDateTicks { get; set; }

        [JsonProperty]
        public string Description { get; set; } = "";

        [JsonProperty]
        public long LogFileLength { get; set; }
    }
}

/*
 * Result that lists a client device's error logs as summary rows. Each row has the shape of the
 * single-log result, but carries LogFileLength where that result carries LogFileText. The list
 * starts empty. Each row's constructor sets the ID to Guid.Empty, the ticks and length to zero and
 * the description to empty, so no field starts as null.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetClientDeviceErrorLogs_Result_V1
    {
        [JsonProperty]
        public List<ServerSync_UserManagement_GetClientDeviceErrorLogs_Result_Log_V1> Logs { get; set; } = new List<ServerSync_UserManagement_GetClientDeviceErrorLogs_Result_Log_V1>();

    }


    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetClientDeviceErrorLogs_Result_Log_V1
    {
        public ServerSync_UserManagement_GetClientDeviceErrorLogs_Result_Log_V1()
        {
            this.ClientDeviceErrorLogID = Guid.Empty;
            this.UploadDateTicks = 0;
            this.Description = "";
            this.LogFileLength = 0;
        }

        [JsonProperty]
        public System.Guid ClientDeviceErrorLogID { get; set; }
        [JsonProperty]
        public long UploadDateTicks { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public long LogFileLength { get; set; }
    }
}

/*
 * Request that names one client device file-sync error log by ClientDeviceFileSyncErrorLogID. The
 * ID stays Guid.Empty until set, and only that opt-in property is serialized.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetClientDeviceFileSyncErrorLog_Request_V1
    {
        public ServerSync_UserManagement_GetClientDeviceFileSyncErrorLog_Request_V1()
        {

        }



        [JsonProperty]
        public System.Guid ClientDeviceFileSyncErrorLogID { get; set; } = Guid.Empty;

    }
}

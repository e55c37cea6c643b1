/*
 * Request for all file-sync error logs of one client device, chosen by ClientDeviceID. The ID is
 * Guid.Empty until the caller sets it.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetClientDeviceFileSyncErrorLogs_Request_V1
    {
        public ServerSync_UserManagement_GetClientDeviceFileSyncErrorLogs_Request_V1()
        {

        }



        [JsonProperty]
        public System.Guid ClientDeviceID { get; set; } = Guid.Empty;

    }
}

/*
 * Request for the error logs of one client device, chosen by ClientDeviceID. The ID is Guid.Empty
 * until set, and only that opt-in property is serialized.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetClientDeviceErrorLogs_Request_V1
    {
        public ServerSync_UserManagement_GetClientDeviceErrorLogs_Request_V1()
        {

        }



        [JsonProperty]
        public System.Guid ClientDeviceID { get; set; } = Guid.Empty;

    }
}

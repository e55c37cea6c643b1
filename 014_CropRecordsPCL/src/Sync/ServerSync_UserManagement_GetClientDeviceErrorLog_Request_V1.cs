/*
 * Request that names one client device error log by its ID. The ID is Guid.Empty until set, and
 * only that marked property is serialized.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetClientDeviceErrorLog_Request_V1
    {
        public ServerSync_UserManagement_GetClientDeviceErrorLog_Request_V1()
        {

        }



        [JsonProperty]
        public System.Guid ClientDeviceErrorLogID { get; set; } = Guid.Empty;

    }
}

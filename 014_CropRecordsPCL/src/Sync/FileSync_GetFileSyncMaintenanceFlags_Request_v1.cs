/*
 * Request and reply for maintenance flags by client device ID. The reply returns the flags as a
 * list of strings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSync_GetFileSyncMaintenanceFlags_Request_v1
    {
        //DTO object
        [JsonProperty]
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class FileSync_GetFileSyncMaintenanceFlags_RequestResult_v1
    {
        //DTO object
        [JsonProperty]
        public bool Errors { get; set; }
        [JsonProperty]
        public bool Success { get; set; }
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        /// <summary>
        /// Starts empty, so no flags and a missing list read the same way.
        /// </summary>
        [JsonProperty]
        public List<string> MaintenanceFlags { get; set; } = new List<string>();
    }
}

/*
 * Speed test upload setup: the request gives a device ID and a path count, and the reply gives
 * plain path strings with no checksums.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSync_GetFileSyncSpeedTestUploadPaths_Request_v1
    {
        //DTO object
        [JsonProperty]
        public Guid ClientDeviceID { get; set; } = Guid.Empty;

        /// <summary>
        /// Defaults to 1, the same as in the download request.
        /// </summary>
        [JsonProperty]
        public int NumPaths { get; set; } = 1;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class FileSync_GetFileSyncSpeedTestUploadPaths_Request_Result_v1
    {
        //DTO object
        [JsonProperty]
        public bool Errors { get; set; }
        [JsonProperty]
        public bool Success { get; set; }
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        /// <summary>
        /// Empty until filled; compare its Count with NumPaths.
        /// </summary>
        [JsonProperty]
        public List<string> UploadPaths { get; set; } = new List<string>();
    }
}

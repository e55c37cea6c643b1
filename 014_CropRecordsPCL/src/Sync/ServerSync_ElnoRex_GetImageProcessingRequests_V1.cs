/*
 * Defines the lookup of image processing requests for one ElnoRex image ID. The result returns a
 * Success flag and a list of entries, each with its own ID, the request and result JSON strings, a
 * timestamp, completion and error flags, and a tag. Only the marked members are serialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_GetImageProcessingRequests_Request_V1
    {
        /// <summary>
        /// This ID is the only input the lookup sends.
        /// </summary>
        [JsonProperty]
        public Guid ElnoRexImageID { get; set; } = Guid.Empty;
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_GetImageProcessingRequests_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }
        [JsonProperty]
        public List<ServerSync_ElnoRex_ImageProcessingRequests_Result_V1> ImageProcessingRequests { get; set; } = new List<ServerSync_ElnoRex_ImageProcessingRequests_Result_V1>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_ImageProcessingRequests_Result_V1
    {
        [JsonProperty]
        public Guid ElnoRexImageProcessingRequestID { get; set; } = Guid.Empty;
        /// <summary>
        /// RequestJson and ResultJson are plain strings holding JSON text, and both default to "".
        /// </summary>
        [JsonProperty]
        public string RequestJson { get; set; } = "";
        [JsonProperty]
        public DateTime TimeStamp { get; set; }
        [JsonProperty]
        public string ResultJson { get; set; } = "";
        /// <summary>
        /// Completed and Errors are separate flags, so an entry can have both set or neither.
        /// </summary>
        [JsonProperty]
        public bool Completed { get; set; }
        [JsonProperty]
        public bool Errors { get; set; }
        [JsonProperty]
        public string Tag { get; set; } = "";
    }
}

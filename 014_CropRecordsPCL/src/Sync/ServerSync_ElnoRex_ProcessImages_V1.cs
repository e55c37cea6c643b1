/*
 * Submits a batch of images for processing, listed by ID, with the models to apply, each given by
 * a Key and a DetectionType. The result returns only a Success flag.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_ProcessImages_Request_V1
    {
        [JsonProperty]
        public List<Guid> Images { get; set; } = new List<Guid>();
        /// <summary>
        /// Both lists start empty, so a request can be built by adding items without first creating
        /// the lists.
        /// </summary>
        [JsonProperty]
        public List<ServerSync_ElnoRex_AIModel_Request_V1> AIModels { get; set; } = new List<ServerSync_ElnoRex_AIModel_Request_V1>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_AIModel_Request_V1
    {
        [JsonProperty]
        public string Key { get; set; } = string.Empty;
        [JsonProperty]
        public string DetectionType { get; set; } = string.Empty;
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_ProcessImages_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }
    }
}

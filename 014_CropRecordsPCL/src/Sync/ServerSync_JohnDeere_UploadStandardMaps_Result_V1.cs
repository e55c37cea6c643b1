/*
 * Reply types for uploading standard maps: the overall result has its own Success and
 * ErrorMessage, and each field entry has its own Success with both the FieldID and the JDFieldID,
 * so a caller can match each outcome to a requested field. The two flags are set separately, so a
 * failed field can sit inside a reply whose overall Success is true or false.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_UploadStandardMaps_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        [JsonProperty]
        public List<ServerSync_JohnDeere_UploadStandardMaps_Field_Result_V1> Fields { get; set; } = new List<ServerSync_JohnDeere_UploadStandardMaps_Field_Result_V1>();
    }

    /// <summary>
    /// Field entry used by the request's Fields list, declared here beside the result types; both
    /// IDs default to empty.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_UploadStandardMaps_Field_Request_V1
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string JDFieldID { get; set; } = "";
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_UploadStandardMaps_Field_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string JDFieldID { get; set; } = "";
    }
}

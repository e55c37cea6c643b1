/*
 * Reply types for removing standard maps: the overall result has its own Success and ErrorMessage,
 * and each field entry has its own Success with both the FieldID and the JDFieldID, so a caller
 * can pair each outcome with the field it asked for. A failed field can sit inside a reply whose
 * overall Success is true or false, because the code sets the two flags separately.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_RemoveStandardMaps_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        [JsonProperty]
        public List<ServerSync_JohnDeere_RemoveStandardMaps_Field_Result_V1> Fields { get; set; } = new List<ServerSync_JohnDeere_RemoveStandardMaps_Field_Result_V1>();
    }

    /// <summary>
    /// Field entry used by the request's Fields list, declared here next to the result types; both
    /// IDs default to empty.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_RemoveStandardMaps_Field_Request_V1
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string JDFieldID { get; set; } = "";
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_RemoveStandardMaps_Field_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string JDFieldID { get; set; } = "";
    }
}

/*
 * Reply for the field settings request: a success flag, the resulting FieldID and FieldName, and
 * an error message, each keeping its empty default if absent from the JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_SetJDOrgFarmFieldSettings_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string FieldName { get; set; } = "";
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }
}

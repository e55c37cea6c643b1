/*
 * Opt-in JSON result for uploading a weather station's configuration: a success flag, the field ID
 * it applies to, and error and message text, all starting false or empty.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Pessl_UploadWeatherStationConfigurationDetails_Result_V2
    {
        [JsonProperty]
        public bool Success { get; set; } = false;

        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";

        [JsonProperty]
        public string Message { get; set; } = "";
    }
}

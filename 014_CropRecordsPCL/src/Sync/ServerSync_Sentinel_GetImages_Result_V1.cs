/*
 * Opt-in JSON types for the reply to a Sentinel image request. The result holds a success flag,
 * the field ID as a string rather than a Guid, two WKT strings, error and message text, and the
 * images packed into one JSON string. A second type describes one image by field ID, file name and
 * encoded data, each a string defaulting to empty.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Sentinel_GetImages_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;

        [JsonProperty]
        public string FieldID { get; set; } = "";

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        [JsonProperty]
        public string WKTRectangle { get; set; } = "";
        [JsonProperty]
        public string WKTSQL { get; set; } = "";

        [JsonProperty]
        public string ImagesInJSONFormat { get; set; } = string.Empty;

        [JsonProperty]
        public string Message { get; set; } = "";
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Sentinel_GetImages_Images_V1
    {
        [JsonProperty]
        public string FieldID { get; set; } = "";


        [JsonProperty]
        public string Filename { get; set; } = "";

        [JsonProperty]
        public string EncodedData { get; set; } = "";
    }
}

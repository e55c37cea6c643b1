using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Registers a weather station against a company and field. Both ids default to Guid.Empty when
    /// not set.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Pessl_UploadWeatherStationConfigurationDetails_Request_V2
    {
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string Message { get; set; } = "";

        /// <summary>
        /// Purpose is to identify the computer in the server logs and identify the team member.
        /// The public token should be concise to make it easy to search the logs stored in the database
        /// Pseudo values should be used; no personal data or confidential data should be embedded in this value.
        /// </summary>
        [JsonProperty]
        public string TokenIdentifyingADeveloperComputer { get; set; } = "";

        /// <summary>
        /// The station key is carried as plain text in the request body.
        /// </summary>
        [JsonProperty]
        public string StationID { get; set; } = string.Empty;

        [JsonProperty]
        public string StationKey { get; set; } = string.Empty;

        /// <summary>
        /// The literal "UNKNOWN" is sent when no name is set, so it is never empty by default.
        /// </summary>
        [JsonProperty]
        public string StationName { get; set; } = "UNKNOWN";

        /// <summary>
        /// double.MinValue means no position was given. Latitude and longitude are in decimal
        /// degrees.
        /// </summary>
        [JsonProperty]
        public double Latitude { get; set; } = double.MinValue;
        [JsonProperty]
        public double Longitude { get; set; } = double.MinValue;
        /// <summary>
        /// Elevation is in feet, not metres, so convert metre values before assigning.
        /// </summary>
        [JsonProperty]
        public double Elevation__feet { get; set; } = double.MinValue;
    }
}

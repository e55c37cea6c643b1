using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Requests satellite images for one field between Start and End.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Sentinel_GetImages_Request_V1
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
        /// Start and End default to the local time when the object is built, so unless they are set
        /// the range is empty.
        /// </summary>
        [JsonProperty]
        public DateTime Start { get; set; } = DateTime.Now;
        [JsonProperty]
        public DateTime End { get; set; } = DateTime.Now;
    }
}

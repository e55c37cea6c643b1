/*
 * Keeps a list of status changes and serializes it to JSON. Both classes opt in, so only members
 * marked JsonProperty are written, and ToJson uses the default Newtonsoft.Json settings.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL
{
    [JsonObject(MemberSerialization.OptIn)]
    public class StatusHistoryLog
    {


        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
        [JsonProperty]
        public List<StatusHistoryEntry> StatusHistory { get; set; } = [];


    }

    [JsonObject(MemberSerialization.OptIn)]
    public class StatusHistoryEntry
    {
        [JsonProperty]
        public string Status { get; set; } = string.Empty;
        [JsonProperty]
        public DateTime Date { get; set; } = DateTime.UtcNow;
        [JsonProperty]
        public Guid UserID { get; set; } = Guid.Empty;
        /// <summary>
        /// Reason and Tag are left out of the JSON when null, but an empty string is still written.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? Reason { get; set; } = null;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? Tag { get; set; } = null;
    }

}

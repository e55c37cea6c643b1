/*
 * Describes the request for the list of ElnoRex records and the response that returns them. The
 * request class has no members, and the result wraps a Success flag and the list of records. Each
 * record holds its name, owning company, average seeding month and day, days until fifty percent
 * cover, notes, location text, coordinates, a tick count and a boundary string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Has no members, so it serializes as an empty JSON object {}.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetElnoRexs_Request_V1
    {
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetElnoRexs_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public List<ServerSync_GetElnoRexs_ElnoRex_Result_V1> ElnoRexs { get; set; } = new List<ServerSync_GetElnoRexs_ElnoRex_Result_V1>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetElnoRexs_ElnoRex_Result_V1
    {
        [JsonProperty]
        public string ElnoRexName { get; set; } = "";
        [JsonProperty]
        public Guid OwnedByCompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string OwnedByCompany { get; set; } = "";
        /// <summary>
        /// Month and day are separate ints, both 0 when unset, and 0 is not a valid calendar month
        /// or day.
        /// </summary>
        [JsonProperty]
        public int AverageSeedingDateMonth { get; set; }
        [JsonProperty]
        public int AverageSeedingDateDay { get; set; }
        [JsonProperty]
        public int DaysUntilFiftyPercentCover { get; set; }
        [JsonProperty]
        public string Notes { get; set; } = "";
        [JsonProperty]
        public string LandLocation { get; set; } = "";
        [JsonProperty]
        public string Country { get; set; } = "";
        [JsonProperty]
        public string State { get; set; } = "";
        [JsonProperty]
        public string City { get; set; } = "";
        /// <summary>
        /// Latitude and longitude default to 0.0, which is also a real coordinate, so an unset
        /// value looks like a valid one.
        /// </summary>
        [JsonProperty]
        public double Latitude { get; set; }
        [JsonProperty]
        public double Longitude { get; set; }
        [JsonProperty]
        public long LastKnownDateTicks { get; set; }
        /// <summary>
        /// Defaults to "", so a record without this key has an empty string here, not null.
        /// </summary>
        [JsonProperty]
        public string LegalFieldBoundaryWKT { get; set; } = "";
    }
}

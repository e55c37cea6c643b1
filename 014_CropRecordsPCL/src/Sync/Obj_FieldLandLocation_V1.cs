/*
 * Holds one land-location record for a field: text address parts, a shape string, a center point
 * and a latitude/longitude bounding box. It opts in to JSON, and RowID aliases
 * FieldLandLocationID, so the row key differs from FieldID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldLandLocation_V1 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldLandLocationID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string LandLocation { get; set; } = "";
        [JsonProperty]
        public string Country { get; set; } = "";
        [JsonProperty]
        public string State { get; set; } = "";
        [JsonProperty]
        public string City { get; set; } = "";
        /// <summary>
        /// The coordinate doubles below have no initializers, so the center and all four bounds
        /// read as 0 when absent.
        /// </summary>
        [JsonProperty]
        public string Shape { get; set; } = "";
        [JsonProperty]
        public double CenterLat { get; set; }
        [JsonProperty]
        public double CenterLon { get; set; }
        [JsonProperty]
        public double MinLat { get; set; }
        [JsonProperty]
        public double MaxLat { get; set; }
        [JsonProperty]
        public double MinLon { get; set; }
        [JsonProperty]
        public double MaxLon { get; set; }

        /// <summary>
        /// Setting RowID changes FieldLandLocationID, not FieldID.
        /// </summary>
        public Guid RowID { get => FieldLandLocationID; set => FieldLandLocationID = value; }
    }
}

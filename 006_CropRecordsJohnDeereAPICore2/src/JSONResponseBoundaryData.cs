/*
 * Classes that Newtonsoft.Json fills from a boundary payload. A boundary carries its name, source,
 * area figures, an extent box and a list of multipolygons. Each multipolygon holds rings, and each
 * ring holds lat/lon points plus its own type and passable flag. The same point class serves both
 * as ring vertices and as the two extent corners.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseBoundaryMultipolygonData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        /// <summary>
        /// Rings and their points keep the order of the JSON arrays; nothing here closes, sorts or
        /// validates them.
        /// </summary>
        [JsonProperty("rings")]
        public List<JSONResponseBoundaryMultipolygonRingData> Rings { get; set; }
    }
    public class JSONResponseBoundaryMultipolygonRingData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("points")]
        public List<JSONResponseBoundaryMultipolygonPointData> Points { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        /// <summary>
        /// A missing "passable" leaves false.
        /// </summary>
        [JsonProperty("passable")]
        public bool Passable { get; set; }
    }

    public class JSONResponseBoundaryMultipolygonPointData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("lat")]
        public double Lat { get; set; }
        [JsonProperty("lon")]
        public double Lon { get; set; }
    }

    public class JSONResponseBoundaryExtentData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("topLeft")]
        public JSONResponseBoundaryMultipolygonPointData topLeft { get; set; }
        [JsonProperty("bottomRight")]
        public JSONResponseBoundaryMultipolygonPointData bottomRight { get; set; }
    }

    public class JSONResponseBoundaryData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("sourceType")]
        public string SourceType { get; set; }
        [JsonProperty("modifiedTime")]
        public DateTime ModifiedTime { get; set; }
        /// <summary>
        /// The ? is only a nullable annotation on a class type; a missing or null "area" leaves
        /// null, so callers must check before reading ValueAsDouble.
        /// </summary>
        [JsonProperty("area")]
        public JSONResponseBoundaryAreaData? Area { get; set; }
        [JsonProperty("workableArea")]
        public JSONResponseBoundaryAreaData? WorkableArea { get; set; }
        [JsonProperty("multipolygons")]
        public List<JSONResponseBoundaryMultipolygonData> Multipolygons { get; set; }
        [JsonProperty("extent")]
        public JSONResponseBoundaryExtentData Extents { get; set; }
        /// <summary>
        /// Kept as a string, unlike JSONResponseFieldData, whose id is parsed as a Guid.
        /// </summary>
        [JsonProperty("id")]
        public string BoundaryID { get; set; }
        [JsonProperty("links")]
        public List<JSONResponseLink> links { get; set; }
        [JsonProperty("active")]
        public bool Active { get; set; }
        [JsonProperty("irrigated")]
        public bool Irrigated { get; set; }
    }

    public class JSONResponseBoundaryAreaData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("valueAsDouble")]
        public double ValueAsDouble { get; set; }
        [JsonProperty("unit")]
        public string Unit { get; set; }
    }

}

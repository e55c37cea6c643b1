/*
 * Describes a lidar tile found by a WKT search, in two opt-in JSON versions; V2 carries every V1
 * member plus lidarIndexID and a generateADMSFriendlyTiles flag. Extents come in two sets, the
 * __4326 values and the __orig values, each as min and max x and y, next to origepsg__int. Every
 * numeric and date member starts at its type's minimum and every string at empty, so a value that
 * was never filled in stays recognisable after a round trip.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetLidarTilesGivenWKT_Tile_Result_V1
    {
        [JsonProperty]
        public bool downloadCroppedTile__bool { get; set; } = false;

        [JsonProperty]
        public string provider__text { get; set; } = string.Empty;

        [JsonProperty]
        public string project__text { get; set; } = string.Empty;

        [JsonProperty]
        public string tilereference__text { get; set; } = string.Empty;

        [JsonProperty]
        public string shapewkt__text { get; set; } = string.Empty;

        /// <summary>
        /// DateTime.MinValue here marks a tile whose observation time was never supplied.
        /// </summary>
        [JsonProperty]
        public DateTime lidar_observed_utc { get; set; } = DateTime.MinValue;

        [JsonProperty]
        public DateTime last_modified_utc { get; set; } = DateTime.MinValue;

        [JsonProperty]
        public string server__text { get; set; } = string.Empty;

        [JsonProperty]
        public string filepath__text { get; set; } = string.Empty;

        /// <summary>
        /// Because all four __4326 extents start at double.MinValue, a test such as
        /// maxextentx__4326 &gt; minextentx__4326 is false on an unset tile.
        /// </summary>
        [JsonProperty]
        public double maxextentx__4326 { get; set; } = double.MinValue;

        [JsonProperty]
        public double maxextenty__4326 { get; set; } = double.MinValue;

        [JsonProperty]
        public double minextentx__4326 { get; set; } = double.MinValue;

        [JsonProperty]
        public double minextenty__4326 { get; set; } = double.MinValue;

        [JsonProperty]
        public double maxextentx__orig { get; set; } = double.MinValue;

        [JsonProperty]
        public double maxextenty__orig { get; set; } = double.MinValue;
        [JsonProperty]
        public double minextentx__orig { get; set; } = double.MinValue;

        [JsonProperty]
        public double minextenty__orig { get; set; } = double.MinValue;

        [JsonProperty]
        public Int32 origepsg__int { get; set; } = int.MinValue;

        /// <summary>
        /// The int.MinValue default widens to -2147483648, so an unset size reads as that value
        /// rather than Int64.MinValue.
        /// </summary>
        [JsonProperty]
        public Int64 filesize__bigint { get; set; } = int.MinValue;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetLidarTilesGivenWKT_Tile_Result_V2
    {
        /// <summary>
        /// A tile deserialized without this member reads as false.
        /// </summary>
        [JsonProperty]
        public bool downloadCroppedTile__bool { get; set; } = false;

        /// <summary>
        /// A public field rather than a property; under opt-in serialization [JsonProperty] still
        /// includes it, and Guid.Empty marks it unset.
        /// </summary>
        [JsonProperty]
        public Guid lidarIndexID = Guid.Empty;

        [JsonProperty]
        public string provider__text { get; set; } = string.Empty;

        [JsonProperty]
        public string project__text { get; set; } = string.Empty;

        [JsonProperty]
        public string tilereference__text { get; set; } = string.Empty;

        [JsonProperty]
        public string shapewkt__text { get; set; } = string.Empty;

        [JsonProperty]
        public DateTime lidar_observed_utc { get; set; } = DateTime.MinValue;

        [JsonProperty]
        public DateTime last_modified_utc { get; set; } = DateTime.MinValue;

        [JsonProperty]
        public string server__text { get; set; } = string.Empty;

        [JsonProperty]
        public string filepath__text { get; set; } = string.Empty;

        [JsonProperty]
        public double maxextentx__4326 { get; set; } = double.MinValue;

        [JsonProperty]
        public double maxextenty__4326 { get; set; } = double.MinValue;

        [JsonProperty]
        public double minextentx__4326 { get; set; } = double.MinValue;

        [JsonProperty]
        public double minextenty__4326 { get; set; } = double.MinValue;

        [JsonProperty]
        public double maxextentx__orig { get; set; } = double.MinValue;

        [JsonProperty]
        public double maxextenty__orig { get; set; } = double.MinValue;
        [JsonProperty]
        public double minextentx__orig { get; set; } = double.MinValue;

        [JsonProperty]
        public double minextenty__orig { get; set; } = double.MinValue;

        [JsonProperty]
        public Int32 origepsg__int { get; set; } = int.MinValue;

        [JsonProperty]
        public Int64 filesize__bigint { get; set; } = int.MinValue;

        /// <summary>
        /// Defaults to true, like the V2 request's GenerateADMSFriendlyTiles, so a payload lacking
        /// this member reads as true.
        /// </summary>
        [JsonProperty]
        public bool generateADMSFriendlyTiles { get; set; } = true;
    }
}

/*
 * Crop request carrying tile paths, a field text, an epsgprojection integer, a
 * generateADMSFriendlyTiles flag and four boundary coordinates.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetCroppedTile_Request_V2
    {
        [JsonProperty]
        public List<string> hugeTiles__filenamePath { get; set; } = new List<string>();
        [JsonProperty]
        public string fieldRoot__text { get; set; } = string.Empty;

        /// <summary>
        /// epsgprojection and generateADMSFriendlyTiles have no initializer, so when unset they go
        /// out as 0 and false.
        /// </summary>
        [JsonProperty]
        public int epsgprojection { get; set; }

        [JsonProperty]
        public bool generateADMSFriendlyTiles { get; set; }

        /// <summary>
        /// The bounds use inverted defaults: minY 181 sits above maxY -181, and minX 91 above maxX
        /// -91, until real values are set.
        /// </summary>
        [JsonProperty]
        public double croppedBoundary_maxX__4326 { get; set; } = -91;
        [JsonProperty]
        public double croppedBoundary_minX__4326 { get; set; } = 91;
        [JsonProperty]
        public double croppedBoundary_maxY__4326 { get; set; } = -181;
        [JsonProperty]
        public double croppedBoundary_minY__4326 { get; set; } = 181;

    }
}

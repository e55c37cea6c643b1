/*
 * Request to crop one or more tile files to a bounding box, sending the tile paths, a field text
 * and four boundary coordinates.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetCroppedTile_Request_V1
    {
        [JsonProperty]
        public List<string> hugeTiles__filenamePath { get; set; } = new List<string>();

        [JsonProperty]
        public string fieldRoot__text { get; set; } = string.Empty;

        /// <summary>
        /// The defaults are inverted, for example minX 91 sits above maxX -91, so a box left unset
        /// has its minimum above its maximum on both axes.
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

/*
 * Describes one cropped tile: its parent file, feedback text, project and tile reference, the crop
 * output and shape as strings, metadata about the source tile, and four step flags for the crop
 * action. Numbers and dates default to MinValue sentinels and strings to empty, so an unset member
 * can be told apart from a real zero.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetCroppedTile_Tile_Result_V1
    {
        [JsonProperty]
        public string parentFile__filenamePath { get; set; } = string.Empty;
        [JsonProperty]
        public string operationFeedback { get; set; } = string.Empty;
        [JsonProperty]
        public string project__text { get; set; } = string.Empty;
        [JsonProperty]
        public string tilereference__text { get; set; } = string.Empty;
        /// <summary>
        /// cropppedTile__string must keep that exact spelling, because without a name in
        /// JsonProperty the member name is the JSON key, and renaming it changes the key.
        /// </summary>
        [JsonProperty]
        public string cropppedTile__string { get; set; } = string.Empty;
        [JsonProperty]
        public string shapewkt__text { get; set; } = string.Empty;

        #region Related to the source tile
        /// <summary>
        /// DateTime.MinValue marks a timestamp that was never supplied.
        /// </summary>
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
        public int origepsg__int { get; set; } = int.MinValue;
        /// <summary>
        /// A long that holds int.MinValue, so an unset size reads -2147483648, not long.MinValue.
        /// </summary>
        [JsonProperty]
        public long filesize__bigint { get; set; } = int.MinValue;

        #endregion


        #region Debug of Crop Action on tile
        /// <summary>
        /// Each step flag starts false, so any step never reported reads as not OK.
        /// </summary>
        [JsonProperty]
        public bool action01_SSHLoginOK { get; set; } = false;

        [JsonProperty]
        public bool action02_CropActionOK { get; set; } = false;

        [JsonProperty]
        public bool action03_DownloadCropedTileOK { get; set; } = false;

        [JsonProperty]
        public bool action04_CleanUpCropedTileOK { get; set; } = false;
        #endregion
    }
}

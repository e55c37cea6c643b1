/*
 * Describes one cropped lidar tile returned by the server, with opt-in JSON so only members marked
 * [JsonProperty] are serialized. Text fields start empty, dates at DateTime.MinValue and numbers
 * at their type minimums, so an unset value can be told from a real one. Debug messages gathered
 * through the two add methods are serialized along with the tile data.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetCroppedTile_Tile_Result_V2
    {
        public void AddDebugMessage(string debugMessage)
        {
            DebugMessages.Add(debugMessage);
        }

        public void AddDebugMessages(List<string> debugMessages)
        {
            // A null or empty list is ignored, so callers can pass a message list without checking
            // it first.
            if (debugMessages == null) { return; }
            if (debugMessages.Count == 0) { return; }
            this.DebugMessages.AddRange(debugMessages);
        }

        [JsonProperty]
        public string parentFile__filenamePath { get; set; } = string.Empty;

        [JsonProperty]
        public string project__text { get; set; } = string.Empty;
        [JsonProperty]
        public string tilereference__text { get; set; } = string.Empty;
        [JsonProperty]
        public string cropppedTile__string { get; set; } = string.Empty;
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
        public Int32 origepsg__int { get; set; } = int.MinValue;

        /// <summary>
        /// The int.MinValue default widens to -2147483648 here, not Int64.MinValue.
        /// </summary>
        [JsonProperty]
        public Int64 filesize__bigint { get; set; } = int.MinValue;

        [JsonProperty]
        public List<string> DebugMessages { get; set; } = new List<string>();
    }
}

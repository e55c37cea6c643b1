/*
 * Records one soil-sampling point for a field: its number, position, label, whether it was
 * sampled, a creation tick count and a contact, keyed by its own ID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldSoilSamplingHistory_V1 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldSoilSamplingHistoryID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        /// <summary>
        /// PointNumber starts at -1, so a payload without a point number can be told apart from
        /// point 0.
        /// </summary>
        [JsonProperty]
        public int PointNumber { get; set; } = -1;
        [JsonProperty]
        public double Lat { get; set; } = 0;
        [JsonProperty]
        public double Lon { get; set; } = 0;
        [JsonProperty]
        public string Label { get; set; } = string.Empty;
        [JsonProperty]
        public bool Sampled { get; set; } = false;
        /// <summary>
        /// The creation time is kept as a raw long count that starts at 0, and nothing here
        /// converts it to a DateTime.
        /// </summary>
        [JsonProperty]
        public long DateCreatedTicks { get; set; } = 0;
        [JsonProperty]
        public Guid ContactID { get; set; } = Guid.Empty;

        public Guid RowID { get => FieldSoilSamplingHistoryID; set => FieldSoilSamplingHistoryID = value; }
    }
}

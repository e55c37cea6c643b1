/*
 * Stores a row spacing attached to a parent row identified by ParentRowID and the ParentRowType
 * string, optionally tied to a crop, synced as JSON through the JsonProperty members.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_RowSpacing_V1 : ISyncObject
    {
        public Guid RowID { get { return RowSpacingID; } set { RowSpacingID = value; } }
        [JsonProperty]
        public Guid RowSpacingID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid ParentRowID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string ParentRowType { get; set; } = "";
        [JsonProperty]
        public Guid CropID { get; set; } = Guid.Empty;
        /// <summary>
        /// A payload lacking these fields deserializes to 12 in, not to zero.
        /// </summary>
        [JsonProperty]
        public double RowSpacingValue { get; set; } = 12;
        [JsonProperty]
        public string RowSpacingUnit { get; set; } = "in";
    }
}

/*
 * Describes a region within a field as a shape string with its format, a type, a description and
 * an obsolete flag, keyed by FieldRegionID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldRegion_V1 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldRegionID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string Description { get; set; } = "";
        [JsonProperty]
        public string FieldRegionType { get; set; } = "";
        /// <summary>
        /// Shape is plain text, and ShapeFormat is kept beside it so a reader can tell how to
        /// interpret it; both default to empty.
        /// </summary>
        [JsonProperty]
        public string Shape { get; set; } = "";
        [JsonProperty]
        public string ShapeFormat { get; set; } = "";
        /// <summary>
        /// Obsolete defaults to false, so a payload that omits it yields a live region.
        /// </summary>
        [JsonProperty]
        public bool Obsolete { get; set; } = false;

        public Guid RowID { get => FieldRegionID; set => FieldRegionID = value; }
    }
}

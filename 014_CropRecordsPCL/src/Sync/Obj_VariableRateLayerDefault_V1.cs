/*
 * Holds one saved variable-rate layer default for a contact, with its settings as a JSON string
 * and a version tag, serialized with Json.NET for sync. RowID is an unserialized alias for
 * VariableRateLayerDefaultID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_VariableRateLayerDefault_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return VariableRateLayerDefaultID; }
            set { VariableRateLayerDefaultID = value; }
        }

        [JsonProperty]
        public Guid VariableRateLayerDefaultID { get; set; }
        [JsonProperty]
        public Guid ContactID { get; set; }
        [JsonProperty]
        public long SortOrder { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public string LayerDefaultVersion { get; set; }
        [JsonProperty]
        public string LayerDefaultJSON { get; set; }

        public Obj_VariableRateLayerDefault_V1()
        {
            VariableRateLayerDefaultID = Guid.Empty;
            ContactID = Guid.Empty;
            // SortOrder starts at the UTC tick count, so defaults built later normally get larger
            // values. For example, one built a second later is 10,000,000 higher, so an ascending
            // sort follows creation order.
            SortOrder = DateTime.UtcNow.Ticks;
            Description = "";
            LayerDefaultVersion = "";
            LayerDefaultJSON = "";

        }
    }
}

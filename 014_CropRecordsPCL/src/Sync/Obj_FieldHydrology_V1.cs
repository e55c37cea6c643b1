/*
 * Holds one field's hydrology settings as an opt-in JSON sync record keyed by FieldID, with Ze,
 * BulkDensity and IrrigationMethod as its serialized values.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHydrology_V1 : ISyncObject
    {
        public Guid RowID
        {
            get { return FieldID; }
            set { FieldID = value; }
        }

        [JsonProperty] public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty] public double Ze { get; set; }
        [JsonProperty] public double BulkDensity { get; set; }
        [JsonProperty] public string IrrigationMethod { get; set; } = "";
    }
}

/*
 * Stores a field's hydrology settings as an opt-in JSON sync record keyed by FieldID via RowID,
 * carrying Ze, BulkDensity, Lat, Lon and IrrigationMethod.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHydrology_V2 : ISyncObject
    {
        /// <summary>
        /// Not serialized; it simply redirects to FieldID.
        /// </summary>
        public Guid RowID
        {
            get { return FieldID; }
            set { FieldID = value; }
        }

        [JsonProperty] public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty] public double Ze { get; set; }
        [JsonProperty] public double BulkDensity { get; set; }
        [JsonProperty] public double Lat { get; set; }
        [JsonProperty] public double Lon { get; set; }
        [JsonProperty] public string IrrigationMethod { get; set; } = "";
    }
}

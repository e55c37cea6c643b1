/*
 * Keeps a field's hydrology settings as an opt-in JSON sync record, with RowID mirroring FieldID
 * and both string settings starting empty instead of null.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHydrology_V3 : ISyncObject
    {
        public Guid RowID { get { return FieldID; } set { FieldID = value; } }

        [JsonProperty] public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty] public double Ze { get; set; }
        [JsonProperty] public double BulkDensity { get; set; }
        [JsonProperty] public double Lat { get; set; }
        [JsonProperty] public double Lon { get; set; }
        [JsonProperty] public string IrrigationMethod { get; set; } = "";
        /// <summary>
        /// Stays empty when the JSON has no such key.
        /// </summary>
        [JsonProperty] public string PrimaryWeatherDataSource { get; set; } = "";
    }
}

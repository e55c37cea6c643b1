/*
 * Represents a field's hydrology settings as an opt-in JSON sync record. RowID is an unserialized
 * alias of FieldID, and the Guid and string members start as Guid.Empty or as empty strings.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHydrology_V5 : ISyncObject
    {
        public Guid RowID {
            get { return FieldID; }
            set { FieldID = value; }
        }

        [JsonProperty] public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty] public double Ze { get; set; }
        [JsonProperty] public double BulkDensity { get; set; }
        [JsonProperty] public double Lat { get; set; }
        [JsonProperty] public double Lon { get; set; }
        [JsonProperty] public bool CalculateTexturesUsingSaxton { get; set; }
        [JsonProperty] public string IrrigationMethod { get; set; } = "";
        [JsonProperty] public string PrimaryWeatherDataSource { get; set; } = "";
        /// <summary>
        /// Remains Guid.Empty when the incoming JSON does not include this key.
        /// </summary>
        [JsonProperty] public Guid AutoGenerateWaterMapsCompanyID { get; set; } = Guid.Empty;
    }
}

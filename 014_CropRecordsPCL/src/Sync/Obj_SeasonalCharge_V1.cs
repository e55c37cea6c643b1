/*
 * Sync record for a seasonal charge that links company, grower, farm, field, crop planting and
 * field work order keys. Opt-in JSON serialization writes only the JsonProperty members. Property
 * initializers default the keys to Guid.Empty and the text to "".
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SeasonalCharge_V1 : ISyncObject
    {
        /// <summary>
        /// RowID is not serialized itself; it reads and writes SeasonalChargeID, so both carry one
        /// key.
        /// </summary>
        public Guid RowID
        {
            get
            {
                return SeasonalChargeID;
            }
            set
            {
                SeasonalChargeID = value;
            }
        }

        /// <summary>
        /// TimeStampTicks has no initializer and stays 0 until set, just as NotChargeable starts
        /// false.
        /// </summary>
        [JsonProperty]
        public long TimeStampTicks { get; set; }

        [JsonProperty]
        public bool NotChargeable { get; set; }

        [JsonProperty]
        public Guid SeasonalChargeID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid GrowerID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string Season { get; set; } = "";

        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid CropPlantingID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string SeasonalChargeType { get; set; } = "";

        [JsonProperty]
        public string SeasonalChargeDetails { get; set; } = "";

        [JsonProperty]
        public string SeasonalChargeDescription { get; set; } = "";

        [JsonProperty]
        public Guid CreatedByContactID { get; set; } = Guid.Empty;

        /// <summary>
        /// This is a plain string, so any JSON it holds is serialized as an escaped string value,
        /// not as a nested object.
        /// </summary>
        [JsonProperty]
        public string SeasonalChargeJson { get; set; } = "";
    }
}

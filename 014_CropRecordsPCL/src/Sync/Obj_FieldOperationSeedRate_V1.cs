/*
 * Links one seeding rate to a field operation, a work-order seed rate and a crop variety for sync,
 * keyed through RowID. OptIn serialization sends only the JsonProperty members, so RowID is an
 * in-memory alias of FieldOperationSeedRateID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOperationSeedRate_V1 : ISyncObject
    {
        public Guid RowID { get { return FieldOperationSeedRateID; } set { FieldOperationSeedRateID = value; } }
        [JsonProperty]
        public Guid FieldOperationSeedRateID { get; set; }
        [JsonProperty]
        public Guid FieldOperationID { get; set; }
        /// <summary>
        /// The rate is kept as text, not a number, so any parsing happens in callers; the
        /// constructor seeds it with "0.0".
        /// </summary>
        [JsonProperty]
        public string Rate { get; set; }
        [JsonProperty]
        public string RateUnit { get; set; }
        [JsonProperty]
        public Guid FieldWorkOrderSeedRateID { get; set; }
        [JsonProperty]
        public Guid CropPlantingVarietyID { get; set; }
        [JsonProperty]
        public Guid CropVarietyID { get; set; }
        [JsonProperty]
        public string CropVarietyName { get; set; }

        public Obj_FieldOperationSeedRate_V1()
        {
            FieldOperationSeedRateID = Guid.Empty;
            FieldOperationID = Guid.Empty;
            FieldWorkOrderSeedRateID = Guid.Empty;
            Rate = "0.0";
            RateUnit = "";
            CropPlantingVarietyID = Guid.Empty;
            CropVarietyID = Guid.Empty;
            CropVarietyName = "";
        }
    }
}

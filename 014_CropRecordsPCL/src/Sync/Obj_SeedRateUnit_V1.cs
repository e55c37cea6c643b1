/*
 * Describes one seeding-rate unit as UnitOf, UnitPer and a Unit label with a SortOrder for sync;
 * no initializers are set, so a missing string deserializes as null and SortOrder as 0.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SeedRateUnit_V1 : ISyncObject
    {
        public Guid RowID { get { return SeedRateUnitID; } set { SeedRateUnitID = value; } }
        [JsonProperty]
        public Guid SeedRateUnitID { get; set; }
        [JsonProperty]
        public string UnitOf { get; set; }
        [JsonProperty]
        public string UnitPer { get; set; }
        [JsonProperty]
        public string Unit { get; set; }
        [JsonProperty]
        public long SortOrder { get; set; }
    }
}

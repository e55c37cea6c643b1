/*
 * Two versions of the JSON sync record for a fertilizer rate unit, described by the strings
 * UnitOf, UnitPer and Unit. V2 adds MeasurementSystem. Neither constructor sets anything, so the
 * strings start null, the ID at Guid.Empty and SortOrder at 0. This differs from the tick-based
 * SortOrder default on the other sync records.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// V1 - initial.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilizerRateUnit_V1 : ISyncObject
    {
        public Guid RowID { get => FertilizerRateUnitID; set => FertilizerRateUnitID = value; }
        [JsonProperty] public Guid FertilizerRateUnitID { get; set; }
        [JsonProperty] public string? UnitOf { get; set; }
        [JsonProperty] public string? UnitPer { get; set; }
        [JsonProperty] public string? Unit { get; set; }
        [JsonProperty] public long SortOrder { get; set; }

        public Obj_FertilizerRateUnit_V1()
        {
        }
    }

    /// <summary>
    /// V2 - added MeasurementSystem.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilizerRateUnit_V2 : ISyncObject
    {
        /// <summary>
        /// RowID aliases FertilizerRateUnitID and is excluded from serialization.
        /// </summary>
        public Guid RowID { get => FertilizerRateUnitID; set => FertilizerRateUnitID = value; }
        [JsonProperty] public Guid FertilizerRateUnitID { get; set; }
        [JsonProperty] public string? UnitOf { get; set; }
        [JsonProperty] public string? UnitPer { get; set; }
        [JsonProperty] public string? Unit { get; set; }
        [JsonProperty] public string? MeasurementSystem { get; set; }
        [JsonProperty] public long SortOrder { get; set; }

        public Obj_FertilizerRateUnit_V2()
        {
        }
    }
}

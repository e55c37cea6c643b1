/*
 * Holds one seeding-rate entry for a farm, with category, system, rate and unit all kept as text,
 * and is shaped for Json.NET sync. Under opt-in serialization only properties marked JsonProperty
 * are written, so RowID is not written itself; it reads and writes FarmSeedingRateID.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmSeedingRates_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return FarmSeedingRateID; }
            set { FarmSeedingRateID = value; }
        }

        [JsonProperty]
        public Guid FarmSeedingRateID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string Category { get; set; }
        [JsonProperty]
        public string System { get; set; }
        [JsonProperty]
        public string Rate { get; set; }
        [JsonProperty]
        public string RateUnit { get; set; }

        public Obj_FarmSeedingRates_V1()
        {
            FarmSeedingRateID = Guid.Empty;
            FarmID = Guid.Empty;
            Category = "";
            // Inside this class the property named System hides the System namespace, so a
            // qualified name such as System.Guid written here would bind to the property; this.
            // makes the assignment's target plain.
            this.System = "";
            Rate = "";
            RateUnit = "";

        }
    }
}

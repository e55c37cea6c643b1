/*
 * Serializable configuration for the two tanks of a fertilizing unit. Each tank names a fertilizer
 * and a blend and has a product text, a percentage, and minimum and maximum values, and the record
 * also has a description. The Tank1 and Tank2 fields mirror each other one for one. RowID is an
 * alias of FertilizingUnitConfigID and is not serialized.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilizingUnitConfig_V1 : ISyncObject
    {
        public Guid RowID { get { return FertilizingUnitConfigID; } set { FertilizingUnitConfigID = value; } }

        [JsonProperty] public Guid FertilizingUnitConfigID { get; set; }
        [JsonProperty] public Guid FertilizingUnitID { get; set; }

        /// <summary>
        /// Each tank has both a fertilizer ID and a blend ID. Nothing here enforces that only one
        /// of them is set, and both start as Guid.Empty.
        /// </summary>
        [JsonProperty] public Guid Tank1FertilizerID { get; set; }
        [JsonProperty] public Guid Tank1BlendID { get; set; }

        [JsonProperty] public String Tank1Product { get; set; }
        /// <summary>
        /// The product percentage is a plain double, and nothing here fixes whether it runs from 0
        /// to 1 or from 0 to 100.
        /// </summary>
        [JsonProperty] public Double Tank1ProductPct { get; set; }
        [JsonProperty] public String Tank1Min { get; set; }
        [JsonProperty] public String Tank1Max { get; set; }

        [JsonProperty] public Guid Tank2FertilizerID { get; set; }
        [JsonProperty] public Guid Tank2BlendID { get; set; }

        [JsonProperty] public String Tank2Product { get; set; }
        [JsonProperty] public Double Tank2ProductPct { get; set; }
        [JsonProperty] public String Tank2Min { get; set; }
        [JsonProperty] public String Tank2Max { get; set; }

        [JsonProperty] public String Description { get; set; }

        public Obj_FertilizingUnitConfig_V1()
        {
            FertilizingUnitConfigID = Guid.Empty;
            FertilizingUnitID = Guid.Empty;

            Tank1FertilizerID = Guid.Empty;
            Tank1BlendID = Guid.Empty;

            Tank1Product = "";
            Tank1ProductPct = 0.0;
            Tank1Min = "";
            Tank1Max = "";

            Tank2FertilizerID = Guid.Empty;
            Tank2BlendID = Guid.Empty;

            Tank2Product = "";
            Tank2ProductPct = 0.0;
            Tank2Min = "";
            Tank2Max = "";

            Description = "";
        }
    }
}

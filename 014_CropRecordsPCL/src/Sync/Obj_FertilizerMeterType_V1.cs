/*
 * Serializable lookup entry for a fertilizer meter type, with a description, a numeric sort order,
 * the meter type text with its minimum and maximum, and an Obsolete flag. RowID is an unserialized
 * alias of FertilizerMeterTypeID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilizerMeterType_V1 : ISyncObject
    {
        public Guid RowID { get { return FertilizerMeterTypeID; } set { FertilizerMeterTypeID = value; } }

        [JsonProperty] public Guid FertilizerMeterTypeID { get; set; }
        [JsonProperty] public String Description { get; set; }
        /// <summary>
        /// Unlike the text sort keys in the equipment lookups, this SortOrder is an Int64 and
        /// serializes as a JSON number.
        /// </summary>
        [JsonProperty] public Int64 SortOrder { get; set; }

        [JsonProperty] public String MeterType { get; set; }
        [JsonProperty] public String MeterMin { get; set; }
        [JsonProperty] public String MeterMax { get; set; }

        [JsonProperty] public Boolean Obsolete { get; set; }

        public Obj_FertilizerMeterType_V1()
        {
            FertilizerMeterTypeID = Guid.Empty;
            Description = "";
            SortOrder = 0;

            MeterType = "";
            MeterMin = "";
            MeterMax = "";

            Obsolete = false;
        }
    }
}

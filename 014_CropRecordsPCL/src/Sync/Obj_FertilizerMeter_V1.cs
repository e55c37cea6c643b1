/*
 * Serializable record of one fertilizer meter, given by manufacturer and model, with a meter type,
 * a minimum, a maximum and an Obsolete flag. RowID reads and writes FertilizerMeterID and stays
 * out of the JSON.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilizerMeter_V1 : ISyncObject
    {
        public Guid RowID { get { return FertilizerMeterID; } set { FertilizerMeterID = value; } }

        [JsonProperty] public Guid FertilizerMeterID { get; set; }
        [JsonProperty] public String Manufacturer { get; set; }
        [JsonProperty] public String Model { get; set; }

        [JsonProperty] public String MeterType { get; set; }
        /// <summary>
        /// MeterMin and MeterMax are strings, so nothing here parses them or checks that the
        /// minimum is not above the maximum.
        /// </summary>
        [JsonProperty] public String MeterMin { get; set; }
        [JsonProperty] public String MeterMax { get; set; }

        [JsonProperty] public Boolean Obsolete { get; set; }

        public Obj_FertilizerMeter_V1()
        {
            FertilizerMeterID = Guid.Empty;
            Manufacturer = "";
            Model = "";

            MeterType = "";
            MeterMin = "";
            MeterMax = "";

            Obsolete = false;
        }
    }
}

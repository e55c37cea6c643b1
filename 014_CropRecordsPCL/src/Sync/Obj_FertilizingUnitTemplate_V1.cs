/*
 * Serializable template that describes a fertilizing unit by manufacturer, model and meter type,
 * with an Obsolete flag. RowID is an alias of FertilizingUnitTemplateID and is left out of the
 * JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilizingUnitTemplate_V1 : ISyncObject
    {
        public Guid RowID { get { return FertilizingUnitTemplateID; } set { FertilizingUnitTemplateID = value; } }

        [JsonProperty] public Guid FertilizingUnitTemplateID { get; set; }
        [JsonProperty] public String Manufacturer { get; set; }
        [JsonProperty] public String Model { get; set; }
        [JsonProperty] public String MeterType { get; set; }

        [JsonProperty] public Boolean Obsolete { get; set; }

        /// <summary>
        /// Obsolete is not set here, so it stays at the bool default of false.
        /// </summary>
        public Obj_FertilizingUnitTemplate_V1()
        {
            FertilizingUnitTemplateID = Guid.Empty;
            Manufacturer = "";
            Model = "";
            MeterType = "";
        }
    }
}

/*
 * Serializable link record that joins one fertilizing unit template to one fertilizer meter by
 * their Guids, with a description and an Obsolete flag. RowID reads and writes
 * FertilizingUnitTemplateFertilizerMeterID and is not written to JSON.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilizingUnitTemplateFertilizerMeter_V1 : ISyncObject
    {
        public Guid RowID { get { return FertilizingUnitTemplateFertilizerMeterID; } set { FertilizingUnitTemplateFertilizerMeterID = value; } }

        [JsonProperty] public Guid FertilizingUnitTemplateFertilizerMeterID { get; set; }

        [JsonProperty] public Guid FertilizingUnitTemplateID { get; set; }
        [JsonProperty] public Guid FertilizerMeterID { get; set; }

        [JsonProperty] public String Description { get; set; }

        [JsonProperty] public Boolean Obsolete { get; set; }

        /// <summary>
        /// Both foreign keys start as Guid.Empty, so a new link points at neither a template nor a
        /// meter until they are set.
        /// </summary>
        public Obj_FertilizingUnitTemplateFertilizerMeter_V1()
        {
            FertilizingUnitTemplateFertilizerMeterID = Guid.Empty;
            FertilizingUnitTemplateID = Guid.Empty;
            FertilizerMeterID = Guid.Empty;

            Description = "";

            Obsolete = false;
        }
    }
}

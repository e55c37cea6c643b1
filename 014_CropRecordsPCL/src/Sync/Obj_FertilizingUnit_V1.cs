/*
 * Serializable record of one fertilizing unit fitted to a piece of equipment. It refers to a
 * template, a template fertilizer meter link and a machine controller type. It also keeps the
 * names of the make, model, meter and controller as text, along with the applicator settings.
 * RowID reads and writes FertilizingUnitID and is not serialized.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilizingUnit_V1 : ISyncObject
    {
        public Guid RowID { get { return FertilizingUnitID; } set { FertilizingUnitID = value; } }

        [JsonProperty] public Guid FertilizingUnitID { get; set; }


        [JsonProperty] public Guid FertilizingUnitTemplateID { get; set; }
        [JsonProperty] public Guid EquipmentID { get; set; }

        /// <summary>
        /// This points at a FertilizingUnitTemplateFertilizerMeter row, not directly at a
        /// fertilizer meter. That row holds the meter's own FertilizerMeterID.
        /// </summary>
        [JsonProperty] public Guid FertilizingUnitTemplateFertilizerMeterID { get; set; }
        [JsonProperty] public Guid MachineControllerTypeID { get; set; }
        [JsonProperty] public String MachineControllerName { get; set; }
        /// <summary>
        /// Manufacturer, Model and MeterType are plain strings stored next to
        /// FertilizingUnitTemplateID, and nothing here keeps them in step with the template record.
        /// </summary>
        [JsonProperty] public String Manufacturer { get; set; }
        [JsonProperty] public String Model { get; set; }
        [JsonProperty] public String MeterType { get; set; }
        [JsonProperty] public String MeterBrand { get; set; }
        [JsonProperty] public String MeterModel { get; set; }

        // configuration info NOT IN TEMPLATE
        [JsonProperty] public Double ApplicatorWidth { get; set; }
        /// <summary>
        /// The unit for ApplicatorWidth is stored here. The width defaults to 0 and the unit to "",
        /// so a new unit has neither a width nor a unit.
        /// </summary>
        [JsonProperty] public String ApplicatorWidthUnit { get; set; }
        [JsonProperty] public String ApplicatorType { get; set; }
        [JsonProperty] public bool SectionalControl { get; set; }
        [JsonProperty] public String FertilizerOperation { get; set; } // Enum - Solution, Dry, SolutionDry

        public Obj_FertilizingUnit_V1()
        {
            FertilizingUnitID = Guid.Empty;
            FertilizingUnitTemplateID = Guid.Empty;
            MachineControllerTypeID = Guid.Empty;
            MachineControllerName = "";
            Manufacturer = "";
            Model = "";
            MeterType = "";

            EquipmentID = Guid.Empty;

            MeterBrand = "";
            MeterModel = "";

            ApplicatorWidth = 0;
            ApplicatorWidthUnit = "";
            ApplicatorType = "";
            SectionalControl = false;
            FertilizerOperation = "";  // Enum - Solution, Dry, SolutionDry

            FertilizingUnitTemplateFertilizerMeterID = Guid.Empty;
        }
    }
}

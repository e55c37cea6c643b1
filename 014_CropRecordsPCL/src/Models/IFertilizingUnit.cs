/*
 * Describes a fertilizing unit: applicator, meter, controller and make details keyed by Guid IDs,
 * plus persistence calls. IFertilizingUnitConfigs returns the unit's configurations, and each of
 * them carries a FertilizingUnitID of the same name and type as this unit's key.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IFertilizingUnit
    {
        string ApplicatorType { get; set; }
        double ApplicatorWidth { get; set; }
        string ApplicatorWidthUnit { get; set; }
        Guid EquipmentID { get; set; }
        string FertilizerOperation { get; set; }
        Guid FertilizingUnitID { get; set; }
        Guid FertilizingUnitTemplateFertilizerMeterID { get; set; }
        Guid FertilizingUnitTemplateID { get; set; }
        string MachineControllerName { get; set; }
        Guid MachineControllerTypeID { get; set; }
        string Manufacturer { get; set; }
        string MeterBrand { get; set; }
        string MeterModel { get; set; }
        string MeterType { get; set; }
        string Model { get; set; }
        bool SectionalControl { get; set; }

        void Delete();

        /// <summary>
        /// This overload lets the caller pass the AddRevision flag. The parameterless Delete leaves
        /// that choice to the implementation.
        /// </summary>
        void Delete(bool AddRevision);

        bool Reload();

        Guid RowID();

        void Save();

        List<IFertilizingUnitConfig> IFertilizingUnitConfigs();
    }
}

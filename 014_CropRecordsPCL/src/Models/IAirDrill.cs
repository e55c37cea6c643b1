/*
 * Describes an air drill linked by ID to a template and an equipment record. Width is a string,
 * row spacing is a double with its unit, and the drill's configurations come back as a list.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IAirDrill
    {
        Guid AirDrillID { get; set; }
        Guid AirDrillTemplateID { get; set; }
        string AirDrillWidth { get; set; }
        string Description { get; set; }
        string DrillType { get; set; }
        Guid EquipmentID { get; set; }
        string Manufacturer { get; set; }
        string Model { get; set; }
        double RowSpacing { get; set; }
        string RowSpacingUnit { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();
        List<IAirDrillConfig> IAirDrillConfigs();
    }
}

/*
 * Tank configuration for an air cart template with five fixed tank size properties sharing one
 * TankSizeUnits. IAirCartTankConfiguration points back to it by ID and keeps its sizes in an array
 * instead.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirCartTemplateTankConfiguration
    {
        Guid AirCartTemplateID { get; set; }
        Guid AirCartTemplateTankConfigurationID { get; set; }
        string Description { get; set; }
        bool Obsolete { get; set; }
        Double Tank1Size { get; set; }
        Double Tank2Size { get; set; }
        Double Tank3Size { get; set; }
        Double Tank4Size { get; set; }
        Double Tank5Size { get; set; }
        string TankSizeUnits { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();
    }
}

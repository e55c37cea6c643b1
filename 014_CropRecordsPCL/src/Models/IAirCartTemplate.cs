/*
 * Template describing an air cart model by manufacturer, model and controller type, with an
 * Obsolete flag and Reload alongside save and delete.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirCartTemplate
    {
        Guid AirCartTemplateID { get; set; }
        string Description { get; set; }
        Guid MachineControllerTypeID { get; set; }
        string Manufacturer { get; set; }
        string Model { get; set; }
        bool Obsolete { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        bool Reload();
        Guid RowID();
        void Save();
    }
}

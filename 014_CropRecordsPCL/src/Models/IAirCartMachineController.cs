/*
 * Machine controller entry tied by ID to an air cart and to a template controller. It has a
 * controller type, an Obsolete flag and a 64-bit SortOrder.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirCartMachineController
    {
        Guid AirCartID { get; set; }
        Guid AirCartMachineControllerID { get; set; }
        Guid AirCartTemplateMachineControllerID { get; set; }
        string Description { get; set; }
        Guid MachineControllerTypeID { get; set; }
        bool Obsolete { get; set; }
        Int64 SortOrder { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();
    }
}

/*
 * Machine controller entry that belongs to an air cart template, with a type, an Obsolete flag and
 * a SortOrder. IAirCartMachineController refers back to it by ID.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirCartTemplateMachineController
    {
        Guid AirCartTemplateID { get; set; }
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

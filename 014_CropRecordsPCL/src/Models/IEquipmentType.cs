/*
 * Equipment type lookup entry with ID, name, obsolete flag and sort order; Load, Save and both
 * Delete overloads report success as bool.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IEquipmentType
    {
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid EquipmentTypeIDToLoad);
        Guid RowID();
        bool Save();

        Guid EquipmentTypeID { get; set; }
        string EquipmentTypeName { get; set; }
        bool Obsolete { get; set; }
        long SortOrder { get; set; }
    }
}

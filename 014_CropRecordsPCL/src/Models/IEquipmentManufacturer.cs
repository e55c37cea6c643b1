/*
 * Manufacturer lookup entry with a category, name, obsolete flag and sort position; Load, Save and
 * both Delete overloads return bool.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IEquipmentManufacturer
    {
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid EquipmentManufacturerIDToLoad);

        Guid RowID();

        bool Save();

        string Category { get; set; }
        Guid EquipmentManufacturerID { get; set; }
        string Manufacturer { get; set; }
        bool Obsolete { get; set; }
        long SortOrder { get; set; }
    }
}

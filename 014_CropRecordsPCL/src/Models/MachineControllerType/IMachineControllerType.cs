/*
 * Machine controller type with its own load, save, delete (optionally adding a revision) and row
 * ID methods.
 */
using System;

namespace CropRecordsPCL.Models.MachineControllerType
{
    /// <summary>
    /// INTerface.
    /// </summary>
    public interface IMachineControllerType
        : IMachineControllerTypeProperties
    {
        bool Delete();
        bool Delete(bool AddRevision);
        bool Load(Guid MachineControllerTypeIDToLoad);
        Guid RowID();
        bool Save();
    }
}

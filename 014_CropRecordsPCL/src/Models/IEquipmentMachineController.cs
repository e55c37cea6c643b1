/*
 * Declares a machine controller attached to equipment, with its type Guid, version string, default
 * directory path and Obsolete flag. Load, Save and both Delete overloads return Boolean.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface IEquipmentMachineController
    {
        /// <summary>
        /// DefaultDirectoryPath is a plain string, with no path type or validation implied by this
        /// contract.
        /// </summary>
        string DefaultDirectoryPath { get; set; }
        string Description { get; set; }
        Guid EquipmentID { get; set; }
        Guid EquipmentMachineControllerID { get; set; }
        Guid MachineControllerTypeID { get; set; }
        string MachineControllerVersion { get; set; }
        Boolean Obsolete { get; set; }

        Boolean Delete();
        Boolean Delete(Boolean AddRevision);
        Boolean Load(Guid EquipmentMachineControllerIDToLoad);
        Guid RowID();
        Boolean Save();

    }
}

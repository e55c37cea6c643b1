/*
 * Link record joining an equipment machine controller to a variable rate prescription by their two
 * Guids, with its own ID and bool-returning persistence calls.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IEquipmentVariableRatePrescription
    {
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid EquipmentVariableRatePrescriptionIDToLoad);
        Guid RowID();
        bool Save();

        Guid EquipmentMachineControllerID { get; set; }
        Guid EquipmentVariableRatePrescriptionID { get; set; }
        Guid VariableRatePrescriptionID { get; set; }
    }
}

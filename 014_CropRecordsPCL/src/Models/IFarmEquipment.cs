/*
 * Links a piece of equipment to a farm, with separate IsOwner and IsRenter flags; the persistence
 * calls report success as bool.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFarmEquipment
{
    bool Delete();

    bool Delete(bool AddRevision);

    bool Load(Guid FarmEquipmentIDToLoad);

    Guid RowID();

    bool Save();

    Guid EquipmentID { get; set; }
    Guid FarmEquipmentID { get; set; }
    Guid FarmID { get; set; }
    bool IsOwner { get; set; }
    bool IsRenter { get; set; }
}

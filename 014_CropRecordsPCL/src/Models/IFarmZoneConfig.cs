/*
 * Links a zone configuration to a farm, with an obsolete flag and bool-returning persistence
 * calls.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFarmZoneConfig
{
    Guid FarmID { get; set; }
    Guid FarmZoneConfigID { get; set; }
    bool Obsolete { get; set; }
    Guid ZoneConfigID { get; set; }

    bool Delete();

    bool Delete(bool AddRevision);

    bool Load(Guid FarmZoneConfigIDToLoad);

    Guid RowID();

    bool Save();
}

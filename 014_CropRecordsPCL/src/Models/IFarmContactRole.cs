/*
 * Persistent farm contact role record, adding load, reload, save and delete to its stored
 * properties.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFarmContactRole : IFarmContactRoleProperties
{
    void Delete();

    void Delete(bool AddRevision);

    bool Load(Guid FarmContactRoleIDToLoad);
    bool Reload();
    Guid RowID();
    void Save();
}

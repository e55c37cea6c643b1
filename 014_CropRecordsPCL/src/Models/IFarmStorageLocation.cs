/*
 * Links a storage location to a farm with an active flag; load, save and delete report success as
 * bool.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFarmStorageLocation
    {
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FarmStorageLocationIDToLoad);
        Guid RowID();
        bool Save();

        bool Active { get; set; }
        Guid FarmID { get; set; }
        Guid FarmStorageLocationID { get; set; }
        Guid StorageLocationID { get; set; }
    }
}

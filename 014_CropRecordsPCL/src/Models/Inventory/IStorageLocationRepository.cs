using System;
using NLog;
using NodaTime;

namespace CropRecordsPCL.Models.Inventory
{
    /// <summary>
    /// Repository for storage locations.
    /// </summary>
    public interface IStorageLocationRepository
    {
        /// <summary>
        /// This creates a new StorageLocation Object that has not been saved to the database yet.
        /// When a record is not saved to the database, the ID is stored as Guid.Empty
        /// </summary>
        IStorageLocation CreateNew();
    }
}

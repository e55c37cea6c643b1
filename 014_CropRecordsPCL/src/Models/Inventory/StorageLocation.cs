using System;
using Newtonsoft.Json;
using SQLite;
using Newtonsoft.Json.Serialization;
using System.Xml.Serialization;

namespace CropRecordsPCL.Models.Inventory
{
    /// <summary>
    /// A grain storage location that takes part in sync.
    /// </summary>
    [JsonObject(MemberSerialization.Fields)]
    public interface IStorageLocation : IStorageLocationProperties, ISyncableTable
    {
        /// <summary>
        /// Not stored.
        /// </summary>
        [Ignore]
        IGrainBagPile GrainBagPile { get; }
    }

    /// <summary>
    /// When adding a new property to this or interface, please be sure to add it to, so it does not break sync:
    /// StorageLocationBusinessDBFacade.IndependentUpdateStorageLocation(IStorageLocation storageLocation, ITableParent tableParentClass)
    /// </summary>
    public interface IStorageLocationProperties
    {
        /// <summary>
        /// Primary key column.
        /// </summary>
        [PrimaryKey]
        [Column("StorageLocationID")]
        System.Guid StorageLocationID { get; set; }

        string StorageLocationName { get; set; }

        int SortOrder { get; set; }
        
        [Ignore]
        bool ExistsInDatabase { get; set; }

        /// <summary>
        /// ActiveLocal is not stored.
        /// </summary>
        [Ignore]
        bool ActiveLocal { get; set; }
        
        /// <summary>
        /// Not saved and left out of JSON, so it never travels in serialized data.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        bool SyncActiveRecordToServer { get; set; }

        /// <summary>
        /// Stored as the enum's integer value.
        /// </summary>
        GrainStorageLocationType GrainStorageLocationType { get; set; }

        bool Sealed { get; set; }

        /// <summary>
        /// Capacity values are strings.
        /// </summary>
        string Capacity { get; set; }

        string InventoryCapacity { get; set; }

        long DateCreatedTicks { get; set; }

        bool NovelSilo { get; set; }
    }
}

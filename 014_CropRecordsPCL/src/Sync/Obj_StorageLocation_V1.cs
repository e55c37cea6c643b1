using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Describes a physical storage container
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_StorageLocation_V1 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// RowID maps onto StorageLocationID. Every string and Guid has an initializer, so a new
        /// location never serializes nulls.
        /// </summary>
        public Guid RowID { get { return StorageLocationID; } set { StorageLocationID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        /// <summary>
        /// Row ID
        /// </summary>
        public Guid StorageLocationID { get; set; } = Guid.Empty;

        [JsonProperty]
        /// <summary>
        /// The physical storage type of this storage object
        /// </summary>
        public string StorageLocationType { get; set; } = "";

        [JsonProperty]
        /// <summary>
        /// Name assigned, IE "North Silo" or "Pole Barn 1"
        /// </summary>
        public string StorageLocationName { get; set; } = "";

        /// <summary>
        /// Capacity has no initializer and starts at 0, which reads the same as an empty container;
        /// CapacityUnit gives the unit.
        /// </summary>
        [JsonProperty]
        /// <summary>
        /// If there's a capacity, the capacity is values, hectares, bushels, cubic feet, etc.,
        /// </summary>
        public double Capacity { get; set; }

        [JsonProperty]
        /// <summary>
        /// Indicates unit type of capacity field
        /// </summary>
        public string CapacityUnit { get; set; } = "";

        /// <summary>
        /// The position lives in a separate GPS location row joined by this Guid; Guid.Empty means
        /// no point is linked.
        /// </summary>
        [JsonProperty]
        /// <summary>
        /// GPS Lat and Long of the Silo
        /// </summary>
        public Guid GPSLocationID { get; set; } = Guid.Empty;

        /// <summary>
        /// Categories is a single string, so any list of categories has to be packed into it.
        /// </summary>
        [JsonProperty]
        /// <summary>
        /// Multiple categories.
        /// Could be used for elevator/potato warehouse type categories to filter selection lists
        /// </summary>
        public string Categories { get; set; } = "";

        [JsonProperty]
        /// <summary>
        /// Description of silo for elevator location use
        /// </summary>
        public string Description { get; set; } = "";

        [JsonProperty]
        /// <summary>
        /// Directions to silo for elevator location use
        /// </summary>
        public string Directions { get; set; } = "";

        /// <summary>
        /// OwnedByCompanyID is set on its own, apart from the company link rows that also point at
        /// this location.
        /// </summary>
        [JsonProperty]
        /// <summary>
        /// Foreign ID for Company Table
        /// </summary>
        public Guid OwnedByCompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// A location starts active, and a payload that omits Active keeps true.
        /// </summary>
        [JsonProperty]
        /// <summary>
        /// Is this storage info active
        /// </summary>
        public bool Active { get; set; } = true;

        [JsonProperty]
        /// <summary>
        /// Generic identifier number or string
        /// </summary>
        public string Identifier1 { get; set; } = "";

        [JsonProperty]
        /// <summary>
        /// Generic identifier number or string
        /// </summary>
        public string Identifier2 { get; set; } = "";

        /// <summary>
        /// EquipmentID stays Guid.Empty when no equipment is linked.
        /// </summary>
        [JsonProperty]
        /// <summary>
        /// FK into Equipment Table to associate with Equipment in Work Orders
        /// </summary>
        public Guid EquipmentID { get; set; } = Guid.Empty;

        [JsonProperty]
        /// <summary>
        /// Generic group name
        /// </summary>
        public string LocationGroup { get; set; } = "";
    }
}

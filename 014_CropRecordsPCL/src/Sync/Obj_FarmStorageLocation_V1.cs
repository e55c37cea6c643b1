using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Simply links a farm and a storage location together
    /// All the actual storage info is in Obj_StorageLocation
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmStorageLocation_V1 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// RowID maps onto FarmStorageLocationID. Defaults come from property initializers, since
        /// this class has no constructor.
        /// </summary>
        public Guid RowID { get { return FarmStorageLocationID; } set { FarmStorageLocationID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        /// <summary>
        /// Row ID
        /// </summary>
        public Guid FarmStorageLocationID { get; set; } = Guid.Empty;

        /// <summary>
        /// Both link IDs start as Guid.Empty, so an unset link serializes as the empty Guid rather
        /// than being left out.
        /// </summary>
        [JsonProperty]
        /// <summary>
        /// Foreign ID for Silos Table
        /// </summary>
        public Guid StorageLocationID { get; set; } = Guid.Empty;

        [JsonProperty]
        /// <summary>
        /// Foreign ID for Farm Table
        /// </summary>
        public Guid FarmID { get; set; } = Guid.Empty;

        /// <summary>
        /// Links start active; a payload that omits Active keeps true.
        /// </summary>
        [JsonProperty]
        /// <summary>
        /// Is this storage info active
        /// </summary>
        public bool Active { get; set; } = true;
    }

}

using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Simply links a company and a storage location together
    /// All the actual storage info is in Obj_StorageLocation
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyStorageLocation_V1 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// RowID maps onto CompanyStorageLocationID. Defaults come from property initializers,
        /// since this class has no constructor.
        /// </summary>
        public Guid RowID { get { return CompanyStorageLocationID; } set { CompanyStorageLocationID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        /// <summary>
        /// Row ID
        /// </summary>
        public Guid CompanyStorageLocationID { get; set; } = Guid.Empty;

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
        /// Foreign ID for Company Table
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;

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

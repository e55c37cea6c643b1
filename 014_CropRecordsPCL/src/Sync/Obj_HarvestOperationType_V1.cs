/*
 * Sync record for one harvest operation type: a description with a text sort order and an obsolete
 * flag. Json.NET serializes only its [JsonProperty] members, and RowID aliases
 * HarvestOperationTypeID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_HarvestOperationType_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return HarvestOperationTypeID; } set { HarvestOperationTypeID = value; } }

        #endregion ISyncObject

        #region Other Methods


        [JsonProperty]
        /// <summary>
        /// Usually all 0's. Only for internal use.
        /// </summary>
        public Guid HarvestOperationTypeID { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        /// <summary>
        /// The sort order is held as a string, not a number.
        /// </summary>
        [JsonProperty]
        public string SortOrder { get; set; }

        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_HarvestOperationType_V1()
        {
            this.HarvestOperationTypeID = Guid.Empty;
            this.Description = "";
            // A new type starts with an empty description, sort order "0" and not obsolete. Values
            // in the JSON override these.
            this.SortOrder = "0"; this.Obsolete = false;

        }

        #endregion Other Methods
    }

}

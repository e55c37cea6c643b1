/*
 * Sync record for the harvest part of a field work order, linked to that order by
 * FieldWorkOrderID. Only [JsonProperty] members are serialized by Json.NET, and RowID mirrors
 * FieldWorkOrderHarvestID without being written.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderHarvest_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return FieldWorkOrderHarvestID; } set { FieldWorkOrderHarvestID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid FieldWorkOrderHarvestID { get; set; }

        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; }

        [JsonProperty]
        public string Notes { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        /// <summary>
        /// The type is held as text, the same way as in the field-operation harvest record.
        /// </summary>
        [JsonProperty]
        public string HarvestOperationType { get; set; }

        #region Other Methods

        /// <summary>
        /// All three strings start as "" and both Guids as Guid.Empty. Json.NET overwrites only the
        /// fields present in the JSON.
        /// </summary>
        public Obj_FieldWorkOrderHarvest_V1()
        {
            this.FieldWorkOrderHarvestID = Guid.Empty;
            this.FieldWorkOrderID = Guid.Empty;
            this.HarvestOperationType = "";
            this.Notes = "";
            this.Description = "";
        }

        #endregion Other Methods
    }

}

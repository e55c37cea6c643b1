/*
 * Sync record for the harvest detail of a field operation. It is linked to its operation by
 * FieldOperationID and to a harvest work-order entry by FieldWorkOrderHarvestID. Json.NET
 * serializes only its [JsonProperty] members, and RowID mirrors FieldOperationHarvestID without
 * being written.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOperationHarvest_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return FieldOperationHarvestID; } set { FieldOperationHarvestID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid FieldOperationHarvestID { get; set; }

        [JsonProperty]
        public Guid FieldOperationID { get; set; }

        [JsonProperty]
        public string Notes { get; set; }

        [JsonProperty]
        public Guid FieldWorkOrderHarvestID { get; set; }

        /// <summary>
        /// The operation type is kept as free text, not as an ID.
        /// </summary>
        [JsonProperty]
        public string HarvestOperationType { get; set; }

        #region Other Methods

        /// <summary>
        /// Sets both link Guids to Guid.Empty and both strings to "". These defaults remain when
        /// the JSON omits a field.
        /// </summary>
        public Obj_FieldOperationHarvest_V1()
        {
            this.FieldOperationHarvestID = Guid.Empty;
            this.FieldOperationID = Guid.Empty;
            this.Notes = "";
            this.FieldWorkOrderHarvestID = Guid.Empty;
            this.HarvestOperationType = "";
        }

        #endregion Other Methods
    }

}

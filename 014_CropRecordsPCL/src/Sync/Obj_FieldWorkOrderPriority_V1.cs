/*
 * Stores a work order's priority, description and sort order as a JSON sync record whose key is
 * the work order's own FieldWorkOrderID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderPriority_V1 : ISyncObject
    {
        #region ISyncObject Implementation
        public Guid RowID
        {
            get { return FieldWorkOrderID; }
            set { FieldWorkOrderID = value; }
        }

        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; }

        [JsonProperty]
        public string Priority { get; set; }

        [JsonProperty]
        public string PriorityDescription { get; set; }

        [JsonProperty]
        public string SortOrder { get; set; }
        #endregion

        #region Constructors
        public Obj_FieldWorkOrderPriority_V1()
        {
            FieldWorkOrderID = Guid.Empty;
            // Priority and SortOrder are held as strings and start as "0", so a record whose JSON
            // omits them still carries text that parses as a number.
            Priority = "0";
            PriorityDescription = "";
            SortOrder = "0";
        }
        #endregion
    }
}

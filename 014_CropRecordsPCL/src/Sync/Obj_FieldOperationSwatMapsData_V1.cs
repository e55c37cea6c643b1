/*
 * Carries a field operation's previous, new and billable acres as a JSON sync record keyed by
 * FieldOperationID; any figure absent from the JSON keeps its default of 0.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOperationSwatMapsData_V1 : ISyncObject
    {
        #region ISyncObject Implementation
        /// <summary>
        /// Not serialized, since only [JsonProperty] members are; it stores into FieldOperationID.
        /// </summary>
        public Guid RowID
        {
            get { return FieldOperationID; }
            set { FieldOperationID = value; }
        }

        [JsonProperty]
        public Guid FieldOperationID { get; set; } = Guid.Empty;

        [JsonProperty]
        public double PreviousAcres { get; set; }

        [JsonProperty]
        public double NewAcres { get; set; }

        [JsonProperty]
        public double BillableAcres { get; set; }
        #endregion
    }
}

/*
 * Carries a field operation's previous, new, billable and demo acres as a JSON sync record keyed
 * by FieldOperationID; any acreage absent from the JSON keeps its default of 0.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOperationSwatMapsData_V2 : ISyncObject
    {
        #region ISyncObject Implementation
        /// <summary>
        /// Not serialized; an alias whose setter overwrites FieldOperationID.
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

        [JsonProperty]
        public double DemoAcres { get; set; }
        #endregion
    }
}

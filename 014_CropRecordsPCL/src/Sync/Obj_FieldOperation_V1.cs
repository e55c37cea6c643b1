/*
 * Describes one field operation as a JSON sync record, tied by GUID to a crop planting, work
 * order, farm contact, field and field region. Json.NET builds it through the constructor, which
 * gives every property an empty GUID, an empty string or the current UTC time, and then fills only
 * the properties the JSON contains.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOperation_V1 : ISyncObject
    {
        #region ISyncObject Implementation
        /// <summary>
        /// Not serialized; both names share FieldOperationID's value.
        /// </summary>
        public Guid RowID
        {
            get { return FieldOperationID; }
            set { FieldOperationID = value; }
        }

        [JsonProperty]
        public Guid FieldOperationID { get; set; }

        [JsonProperty]
        public Guid CropPlantingID { get; set; }

        [JsonProperty]
        public string Notes { get; set; }

        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; }

        [JsonProperty]
        public string Acres { get; set; }

        [JsonProperty]
        public DateTime StartTimeStamp { get; set; }

        [JsonProperty]
        public DateTime EndTimeStamp { get; set; }

        [JsonProperty]
        public Guid FarmContactID { get; set; }

        [JsonProperty]
        public Guid FieldID { get; set; }

        [JsonProperty]
        public Guid FieldRegionID { get; set; }
        #endregion

        #region Constructors
        public Obj_FieldOperation_V1()
        {
            FieldOperationID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            Notes = "";
            FieldWorkOrderID = Guid.Empty;
            Acres = "";
            // Each timestamp reads the clock on its own, so the two can differ by a tick, and a
            // timestamp omitted from the JSON comes back as the deserialization time.
            StartTimeStamp = DateTime.UtcNow;
            EndTimeStamp = DateTime.UtcNow;
            FarmContactID = Guid.Empty;
            FieldID = Guid.Empty;
            FieldRegionID = Guid.Empty;
        }
        #endregion
    }
}

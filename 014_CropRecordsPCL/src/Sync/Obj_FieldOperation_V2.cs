/*
 * Describes one field operation as a JSON sync record, with the same links as
 * Obj_FieldOperation_V1 plus a text FieldOperationSubType. Json.NET creates it through the
 * constructor's defaults of empty GUIDs, empty strings and the current UTC time, then sets only
 * the properties present in the JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOperation_V2 : ISyncObject
    {
        #region ISyncObject Implementation
        /// <summary>
        /// Not serialized; setting it replaces FieldOperationID.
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

        /// <summary>
        /// Acres is text, so an empty or non-numeric value is carried as it is and is not checked
        /// here.
        /// </summary>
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

        [JsonProperty]
        public string FieldOperationSubType { get; set; }
        #endregion

        #region Constructors
        public Obj_FieldOperation_V2()
        {
            FieldOperationID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            Notes = "";
            FieldWorkOrderID = Guid.Empty;
            Acres = "";
            // Each timestamp calls DateTime.UtcNow on its own, so one omitted from the JSON reads
            // back as the moment of construction.
            StartTimeStamp = DateTime.UtcNow;
            EndTimeStamp = DateTime.UtcNow;
            FarmContactID = Guid.Empty;
            FieldID = Guid.Empty;
            FieldRegionID = Guid.Empty;
            FieldOperationSubType = "";
        }
        #endregion
    }
}

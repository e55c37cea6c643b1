/*
 * Holds one zone observation for a crop planting and field. It carries up to five zone file
 * references and one whole-field file reference, each with its own rotation value, plus notes,
 * contact, work order, operation, GPS location and a Complete flag. It is serialized with Json.NET
 * for sync. RowID is an unserialized alias for VRZoneObservationID. The constructor gives every
 * member a non-null default, so a partial payload leaves the missing members at those defaults.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_VRZoneObservation_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return VRZoneObservationID; }
            set { VRZoneObservationID = value; }
        }

        [JsonProperty]
        public Guid VRZoneObservationID { get; set; }
        [JsonProperty]
        public Guid CropPlantingID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        /// <summary>
        /// Zones are fixed slots, numbered 1 to 5, and not a list, so adding a sixth zone means
        /// adding new properties and new constructor lines.
        /// </summary>
        [JsonProperty]
        public Guid FileReferenceIDZone1 { get; set; }
        [JsonProperty]
        public Guid FileReferenceIDZone2 { get; set; }
        [JsonProperty]
        public Guid FileReferenceIDZone3 { get; set; }
        [JsonProperty]
        public Guid FileReferenceIDZone4 { get; set; }
        [JsonProperty]
        public Guid FileReferenceIDZone5 { get; set; }
        [JsonProperty]
        public string Notes { get; set; }
        [JsonProperty]
        public Guid FileReferenceIDField { get; set; }
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        [JsonProperty]
        public long ObservationDateTicks { get; set; }
        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; }
        [JsonProperty]
        public Guid FieldOperationID { get; set; }
        [JsonProperty]
        public Guid GPSLocationID { get; set; }
        /// <summary>
        /// Complete starts false and changes only when the payload or caller sets it.
        /// </summary>
        [JsonProperty]
        public bool Complete { get; set; }

        /// <summary>
        /// Each FileRefRotZoneN goes with FileReferenceIDZoneN by number, and FileRefRotField goes
        /// with FileReferenceIDField. Renaming or reordering one of a pair without the other breaks
        /// that match.
        /// </summary>
        [JsonProperty]
        public double FileRefRotZone1 { get; set; }
        [JsonProperty]
        public double FileRefRotZone2 { get; set; }
        [JsonProperty]
        public double FileRefRotZone3 { get; set; }
        [JsonProperty]
        public double FileRefRotZone4 { get; set; }
        [JsonProperty]
        public double FileRefRotZone5 { get; set; }
        [JsonProperty]
        public double FileRefRotField { get; set; }

        public Obj_VRZoneObservation_V1()
        {
            VRZoneObservationID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            FieldID = Guid.Empty;
            FileReferenceIDZone1 = Guid.Empty;
            FileReferenceIDZone2 = Guid.Empty;
            FileReferenceIDZone3 = Guid.Empty;
            FileReferenceIDZone4 = Guid.Empty;
            FileReferenceIDZone5 = Guid.Empty;
            Notes = "";
            FileReferenceIDField = Guid.Empty;
            FarmContactID = Guid.Empty;
            // The observation time defaults to construction time in UTC ticks, so a payload
            // without ObservationDateTicks gets the time at which it was deserialized.
            ObservationDateTicks = DateTime.UtcNow.Ticks;
            FieldWorkOrderID = Guid.Empty;
            FieldOperationID = Guid.Empty;
            GPSLocationID = Guid.Empty;
            Complete = false;

            FileRefRotZone1 = 0;
            FileRefRotZone2 = 0;
            FileRefRotZone3 = 0;
            FileRefRotZone4 = 0;
            FileRefRotZone5 = 0;
            FileRefRotField = 0;
        }
    }
}

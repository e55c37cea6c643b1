/*
 * Represents one plant stand observation exchanged as opt-in JSON: a stand value and a file
 * reference for each of five zones, an average, a field-level file reference, links to planting,
 * field, contact, work order, operation and GPS rows, notes and a completion flag. Only
 * JsonProperty members are serialized, so RowID, which forwards to PlantStandObservationID, never
 * appears in the JSON. The constructor gives every property a neutral value, so a fresh instance
 * serializes with no null strings and with the current UTC time as its observation time.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PlantStandObservation_V1 : ISyncObject
    {
        /// <summary>
        /// Not serialized; reads and writes PlantStandObservationID, so both names always hold the
        /// same id.
        /// </summary>
        public Guid RowID
        {
            get { return PlantStandObservationID; }
            set { PlantStandObservationID = value; }
        }
        [JsonProperty]
        public Guid PlantStandObservationID { get; set; }

        [JsonProperty]
        public Guid CropPlantingID { get; set; }

        [JsonProperty]
        public Guid FieldID { get; set; }

        [JsonProperty]
        public string PlantStandUnit { get; set; }

        [JsonProperty]
        public double PlantStandZone1 { get; set; }

        [JsonProperty]
        public double PlantStandZone2 { get; set; }

        [JsonProperty]
        public double PlantStandZone3 { get; set; }

        [JsonProperty]
        public double PlantStandZone4 { get; set; }

        [JsonProperty]
        public double PlantStandZone5 { get; set; }

        /// <summary>
        /// Stored as given; nothing in this class computes it from PlantStandZone1 to
        /// PlantStandZone5, so changing a zone value leaves the average unchanged.
        /// </summary>
        [JsonProperty]
        public double PlantStandAvg { get; set; }

        /// <summary>
        /// A zone with no linked file keeps Guid.Empty here, the value the constructor assigns.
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

        /// <summary>
        /// Observation time travels as a long count of 100-nanosecond DateTime ticks, so the JSON
        /// holds a plain integer; new DateTime(ticks, DateTimeKind.Utc) turns it back into a UTC
        /// time.
        /// </summary>
        [JsonProperty]
        public long ObservationDateTicks { get; set; }

        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; }

        [JsonProperty]
        public Guid FieldOperationID { get; set; }

        [JsonProperty]
        public Guid GPSLocationID { get; set; }

        [JsonProperty]
        public bool Complete { get; set; }

        /// <summary>
        /// FileRefRotZone1 to FileRefRotZone5 and FileRefRotField are doubles paired by name with
        /// the five zone file references and the field file reference; each starts at 0.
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
                

        /// <summary>
        /// Assigns every property: ids to Guid.Empty, strings to empty, numbers to 0 and Complete
        /// to false, so an instance that is never filled in serializes no null values.
        /// </summary>
        public Obj_PlantStandObservation_V1()
        {
            PlantStandObservationID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            FieldID = Guid.Empty;
            PlantStandUnit = "";
            PlantStandZone1 = 0;
            PlantStandZone2 = 0;
            PlantStandZone3 = 0;
            PlantStandZone4 = 0;
            PlantStandZone5 = 0;
            PlantStandAvg = 0;
            FileReferenceIDZone1 = Guid.Empty;
            FileReferenceIDZone2 = Guid.Empty;
            FileReferenceIDZone3 = Guid.Empty;
            FileReferenceIDZone4 = Guid.Empty;
            FileReferenceIDZone5 = Guid.Empty;
            Notes = "";
            FileReferenceIDField = Guid.Empty;
            FarmContactID = Guid.Empty;
            // Read from the clock once per instance; deserialized JSON that carries
            // ObservationDateTicks overwrites it.
            ObservationDateTicks = System.DateTime.UtcNow.Ticks;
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

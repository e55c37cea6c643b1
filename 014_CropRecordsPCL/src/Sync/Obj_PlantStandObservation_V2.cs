/*
 * Represents one plant stand observation as opt-in JSON with the same fields as
 * Obj_PlantStandObservation_V1 plus seven strings: per-zone stand counts for five zones, a row
 * spacing and a count length. Only JsonProperty members are serialized, so RowID, which forwards
 * to PlantStandObservationID, stays out of the JSON. Property initializers and the constructor
 * together give every property a neutral starting value: Guid.Empty ids, empty strings, zero
 * numbers, Complete false, and the current UTC time in ticks as the observation time.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PlantStandObservation_V2 : ISyncObject
    {
        /// <summary>
        /// Not serialized; setting RowID sets PlantStandObservationID, and reading it returns that
        /// id.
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
        /// Kept as a stored value; this class does not recompute it from PlantStandZone1 to
        /// PlantStandZone5 or from the count strings.
        /// </summary>
        [JsonProperty]
        public double PlantStandAvg { get; set; }

        /// <summary>
        /// Each zone file reference starts at Guid.Empty, which a zone with no linked file keeps.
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
        /// A long count of 100-nanosecond ticks rather than a DateTime; new DateTime(ticks,
        /// DateTimeKind.Utc) rebuilds the UTC time from it.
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
        /// the zone and field file references; each starts at 0.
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
        /// The five PlantStandCounts strings, RowSpacing and PlantStandCountLength are free text;
        /// nothing here parses them or ties them to the double PlantStandZone values.
        /// </summary>
        [JsonProperty]
        public string PlantStandCountsZone1 { get; set; } = "";

        [JsonProperty]
        public string PlantStandCountsZone2 { get; set; } = "";

        [JsonProperty]
        public string PlantStandCountsZone3 { get; set; } = "";

        [JsonProperty]
        public string PlantStandCountsZone4 { get; set; } = "";

        [JsonProperty]
        public string PlantStandCountsZone5 { get; set; } = "";

        [JsonProperty]
        public string RowSpacing { get; set; } = "";

        [JsonProperty]
        public string PlantStandCountLength { get; set; } = "";

        /// <summary>
        /// Property initializers already set the seven newer strings to "" before this body runs;
        /// the body assigns them again, so dropping either keeps them empty.
        /// </summary>
        public Obj_PlantStandObservation_V2()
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
            // Taken from the clock once per instance; deserializing JSON that carries
            // ObservationDateTicks replaces it with the sent value.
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
            PlantStandCountsZone1 = "";
            PlantStandCountsZone2 = "";
            PlantStandCountsZone3 = "";
            PlantStandCountsZone4 = "";
            PlantStandCountsZone5 = "";
            RowSpacing = "";
            PlantStandCountLength = "";
        }
    }
}

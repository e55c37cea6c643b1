/*
 * Carries one weed observation as opt-in JSON for sync: the planting, field, field operation,
 * contact, request and GPS rows it links to, an observation time, type, severity and volunteer
 * rating strings, a field map file reference, notes and a completion flag. Only JsonProperty
 * members are serialized, so RowID, which forwards to WeedObservationID, never appears in the
 * JSON. The constructor fills ids with Guid.Empty, most strings with "" and the observation time
 * with the current UTC time.
 */
using System;
using System.Net.Http;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_WeedObservation_V1 : ISyncObject
    {
        public Guid RowID
        {
            get { return WeedObservationID; }
            set { WeedObservationID = value; }
        }

        [JsonProperty]
        public Guid WeedObservationID { get; set; }
        
        [JsonProperty]
        public Guid CropPlantingID { get; set; }
        
        /// <summary>
        /// A DateTime here, set to UTC now by the constructor; JSON that carries ObservationDate
        /// overwrites it.
        /// </summary>
        [JsonProperty]
        public DateTime ObservationDate { get; set; }
        
        [JsonProperty]
        public string ObservationType { get; set; }
        
        [JsonProperty]
        public string Severity { get; set; }
        
        [JsonProperty]
        public Guid FieldMapFileReferenceID { get; set; }
        
        [JsonProperty]
        public string FieldVolunteerRating { get; set; }
        
        [JsonProperty]
        public string Notes { get; set; }
        
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        
        [JsonProperty]
        public bool Complete { get; set; }
        
        [JsonProperty]
        public Guid FieldID { get; set; }
        
        [JsonProperty]
        public Guid FieldOperationID { get; set; }
        
        /// <summary>
        /// Stays Guid.Empty when the observation is not linked to a weed observation request.
        /// </summary>
        [JsonProperty]
        public Guid WeedObservationRequestID { get; set; }
        
        [JsonProperty]
        public Guid GPSLocationID { get; set; }
        
        /// <summary>
        /// ObservationType is not assigned here, so unlike the other strings it stays null on a new
        /// instance until set.
        /// </summary>
        public Obj_WeedObservation_V1()
        {
            WeedObservationID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            ObservationDate = System.DateTime.UtcNow;
            Severity = "";
            FieldMapFileReferenceID = Guid.Empty;
            FieldVolunteerRating = "";
            Notes = "";
            FarmContactID = Guid.Empty;
            // A new observation starts incomplete; only an explicit set or incoming JSON makes
            // Complete true.
            Complete = false;
            FieldID = Guid.Empty;
            FieldOperationID = Guid.Empty;
            WeedObservationRequestID = Guid.Empty;
            GPSLocationID = Guid.Empty;
        }
    }
}

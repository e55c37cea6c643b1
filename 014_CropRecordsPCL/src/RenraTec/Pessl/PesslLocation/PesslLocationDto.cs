/*
 * Carries one weather-station location record as plain settable properties implementing
 * IPesslLocationProperties. It holds no logic, so any copying into or out of it happens elsewhere.
 */
using NodaTime;
using System;
using CropRecordsPCL.Pessl.PesslLocation;

namespace RenraTec.Pessl.PesslLocation
{
    public class PesslLocationDto : IPesslLocationProperties
    {
        public Guid PesslLocationsID { get; set; }
        public string StationID { get; set; }
        public string StationName { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double LatitudeDebounced { get; set; }
        public double LongitudeDebounced { get; set; }
        public double DebounceDistance { get; set; }
        public double Elevation { get; set; }
        public long RevisionID { get; set; }
        public bool Deleted { get; set; }
        /// <summary>
        /// The three Instant fields are NodaTime points on the global timeline and carry no time
        /// zone.
        /// </summary>
        public Instant Last_Modified_Utc { get; set; }
        public Instant Last_Data_Utc { get; set; }
        public Instant Last_Checked_In_Utc { get; set; }
        /// <summary>
        /// Holds JSON as raw text; nothing here parses or checks it.
        /// </summary>
        public string AdditionalParametersInJson { get; set; }
        public string StationKey1 { get; set; }
    }
}

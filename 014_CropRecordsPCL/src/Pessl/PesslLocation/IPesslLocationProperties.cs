/*
 * Property contract for one Pessl station location, covering identity, position, change tracking
 * and extra settings held as JSON text.
 */
using NodaTime;
using System;

namespace CropRecordsPCL.Pessl.PesslLocation
{
    public interface IPesslLocationProperties
    {
        Guid PesslLocationsID { get; set; }

        String StationID { get; set; }

        String StationName { get; set; }

        double Latitude { get; set; }

        double Longitude { get; set; }

        /// <summary>
        /// These are stored apart from Latitude and Longitude, so each station keeps both its raw
        /// and its debounced position, along with DebounceDistance.
        /// </summary>
        double LatitudeDebounced { get; set; }

        double LongitudeDebounced { get; set; }

        double DebounceDistance { get; set; }

        double Elevation { get; set; }

        long RevisionID { get; set; }

        bool Deleted { get; set; }

        /// <summary>
        /// NodaTime Instant values are points on the global timeline with no time zone attached,
        /// which fits the _Utc suffix on these names.
        /// </summary>
        Instant Last_Modified_Utc { get; set; }

        Instant Last_Data_Utc { get; set; }

        Instant Last_Checked_In_Utc { get; set; }

        String AdditionalParametersInJson { get; set; }

        String StationKey1 { get; set; }
    }
}

/*
 * Sync record for a single GPS fix: latitude, longitude, altitude, two accuracies, heading and a
 * creation time. Json.NET serializes only its [JsonProperty] members, and RowID aliases
 * GPSLocationID.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_GPSLocation_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return GPSLocationID; } set { GPSLocationID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid GPSLocationID { get; set; }

        [JsonProperty]
        public double Latitude { get; set; }

        /// <summary>
        /// Declared between Latitude and Longitude. This placement affects only the order of the
        /// JSON output, not the values.
        /// </summary>
        [JsonProperty]
        public DateTime DateCreated { get; set; }

        [JsonProperty]
        public double Longitude { get; set; }

        [JsonProperty]
        public double Altitude { get; set; }

        [JsonProperty]
        public double Accuracy { get; set; }

        [JsonProperty]
        public double AltitudeAccuracy { get; set; }

        [JsonProperty]
        public double Heading { get; set; }

        #region Other Methods

        public Obj_GPSLocation_V1()
        {
            this.GPSLocationID = Guid.Empty;
            // Stamped with the UTC time at construction. During Json.NET deserialization the
            // constructor runs first, so a DateCreated in the JSON replaces this value. JSON
            // without one keeps the moment of deserialization.
            this.DateCreated = DateTime.UtcNow;
            // The zero defaults give the position 0,0, which is itself a valid coordinate. A
            // default fix therefore cannot be told apart from a real one by value alone.
            this.Latitude = 0;
            this.Longitude = 0;
            this.Altitude = 0;
            this.Accuracy = 0;
            this.AltitudeAccuracy = 0;
            this.Heading = 0;
        }

        #endregion Other Methods
    }

}

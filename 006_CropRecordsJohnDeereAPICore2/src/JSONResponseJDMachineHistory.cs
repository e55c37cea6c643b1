/*
 * Newtonsoft.Json targets for a machine location history. The response holds links, a total and
 * values, and each value is a timestamped point with lat, lon and an optional altitude. The
 * altitude is read through a private double property that stores an int into the public one.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseJDMachineHistoryValuePointAltitude
    {
        [JsonProperty("@type")]
        public string? AtType { get; set; }
        /// <summary>
        /// Declared as int although named for a double; a fractional JSON number is rounded to
        /// int on reading, and a value out of int range fails deserialization.
        /// </summary>
        [JsonIgnore]
        public int ValueAsDouble { get; set; }
        /// <summary>
        /// Newtonsoft.Json reads and writes this private member because it carries JsonProperty.
        /// Convert.ToInt32 rounds halves to even: 12.5 gives 12, 13.5 gives 14 and 12.7 gives 13.
        /// On writing, the int goes out as a double.
        /// </summary>
        [JsonProperty("valueAsDouble")]
        private double ValueAsDoubleJson { get => ValueAsDouble; set => ValueAsDouble = Convert.ToInt32(value); }
        /// <summary>
        /// Typed as object, so whatever JSON appears is kept without a schema, as a JSON token for
        /// an object or array.
        /// </summary>
        [JsonProperty("links")]
        public Object? Links { get; set; }
        [JsonProperty("unit")]
        public string? Unit { get; set; }
    }

    public class JSONResponseJDMachineHistoryValuePoint
    {
        [JsonProperty("lat")]
        public double Lat { get; set; }
        [JsonProperty("lon")]
        public double Lon { get; set; }
        [JsonProperty("altitude")]
        public JSONResponseJDMachineHistoryValuePointAltitude? Altitude { get; set; }
        [JsonProperty("links")]
        public Object? Links { get; set; }
    }

    public class JSONResponseJDMachineHistoryValue
    {
        [JsonProperty("point")]
        public JSONResponseJDMachineHistoryValuePoint? Point { get; set; }
        [JsonProperty("eventTimestamp")]
        public DateTime EventTimestamp { get; set; }
        [JsonProperty("gpsFixTimestamp")]
        public DateTime GpsFixTimestamp { get; set; }
        [JsonProperty("links")]
        public List<JSONResponseLinkWithoutType> Links { get; set; }
    }

    public class JSONResponseJDMachineHistory
    {
        [JsonProperty("links")]
        public List<JSONResponseLinkWithoutType> Links { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
        [JsonProperty("values")]
        public List<JSONResponseJDMachineHistoryValue> Values { get; set; }
    }
}

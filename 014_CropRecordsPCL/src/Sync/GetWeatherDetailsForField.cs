/*
 * Transfer types for field weather data. There are V1 and V2 requests and results for per-row
 * weather details, and a request and result for a field weather summary. The V1 result and V1
 * detail row use opt-in serialization, so only JsonProperty members serialize. The other classes
 * here carry no JsonObject attribute, so Newtonsoft's default applies and every public property
 * serializes, marked or not. The V2 detail row adds fifteen soil moisture columns to the eight V1
 * readings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    // This class does not support additional data in the result.  As such, it is deprecated for newer apps.
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetWeatherDetailsForField_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public Int64 StartTicks { get; set; }

        [JsonProperty]
        public Int64 EndTicks { get; set; }

        /// <summary>
        /// Both flags default to false when the reply does not set them.
        /// </summary>
        [JsonProperty]
        public bool RHIsAllZeros { get; set; }

        [JsonProperty]
        public bool WindSpeedIsAllZeros { get; set; }

        [JsonProperty]
        public List<ServerSync_WeatherDetail_V1> WeatherDetails { get; set; } = new List<ServerSync_WeatherDetail_V1>();

        [JsonProperty]
        public string Message { get; set; } = String.Empty;

        /// <summary>
        /// Defaults to "UNDEFINED" here but to an empty string in V2, so a check for empty only
        /// detects the unset case in V2.
        /// </summary>
        [JsonProperty]
        public string WeatherDataSourceAttempted { get; set; } = "UNDEFINED";

        [JsonProperty]
        public string SolarRadiationDataType { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenStationID { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenSolarStationID { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenStationName { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenSolarStationName { get; set; } = string.Empty;

        [JsonProperty]
        public string SQLStationID { get; set; } = string.Empty;

        [JsonProperty]
        public string SQLWeatherData { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to -1, so an unset count is distinguishable from a real count of zero rows.
        /// </summary>
        [JsonProperty]
        public int SQLWeatherDataCount { get; set; } = -1;

        [JsonProperty]
        public string ChosenRHStationIDSQL { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenWindStationIDSQL { get; set; } = string.Empty;

        [JsonProperty]
        public string LastGetRHSQL { get; set; } = string.Empty;

        [JsonProperty]
        public string LastGetWindSQL { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenRHStationID { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenWindStationID { get; set; } = string.Empty;
    }

    // Use GetWeatherDetailsForField_Result_V2 for newer apps...
    public class ServerSync_GetWeatherDetailsForField_Result_V2
    {
        /// <summary>
        /// This class has no JsonObject attribute, so any public property added later serializes
        /// even without JsonProperty, unlike in V1.
        /// </summary>
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public Int64 StartTicks { get; set; }

        [JsonProperty]
        public Int64 EndTicks { get; set; }

        [JsonProperty]
        public bool RHIsAllZeros { get; set; }

        [JsonProperty]
        public bool WindSpeedIsAllZeros { get; set; }

        /// <summary>
        /// Holds V2 rows, which carry the soil moisture columns that V1 rows lack.
        /// </summary>
        [JsonProperty]
        public List<ServerSync_WeatherDetail_V2> WeatherDetails { get; set; } = new List<ServerSync_WeatherDetail_V2>();

        /// <summary>
        /// Unlike the readings, these are plain doubles that default to 0, so an unset station
        /// reads as 0,0 rather than as NaN.
        /// </summary>
        [JsonProperty]
        public double ChosenStationLat { get; set; }
        [JsonProperty]
        public double ChosenStationLon { get; set; }
        
        [JsonProperty]
        public string Message { get; set; } = String.Empty;

        /// <summary>
        /// An empty default, where V1 uses "UNDEFINED".
        /// </summary>
        [JsonProperty]
        public string WeatherDataSourceAttempted { get; set; } = string.Empty;

        [JsonProperty]
        public string SolarRadiationDataType { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenStationID { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenSolarStationID { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenStationName { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenSolarStationName { get; set; } = string.Empty;

        [JsonProperty]
        public string SQLStationID { get; set; } = string.Empty;

        [JsonProperty]
        public string SQLWeatherData { get; set; } = string.Empty;

        [JsonProperty]
        public int SQLWeatherDataCount { get; set; } = -1;

        [JsonProperty]
        public string ChosenRHStationIDSQL { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenWindStationIDSQL { get; set; } = string.Empty;

        [JsonProperty]
        public string LastGetRHSQL { get; set; } = string.Empty;

        [JsonProperty]
        public string LastGetWindSQL { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenRHStationID { get; set; } = string.Empty;

        /// <summary>
        /// This field exists only in V2.
        /// </summary>
        [JsonProperty]
        public string FallbackWeatherStationID { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenWindStationID { get; set; } = string.Empty;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_WeatherDetail_V1
    {
        /// <summary>
        /// Each reading defaults to float.NaN and the time defaults to MinValue, so a row that was
        /// never filled shows no data rather than zeros. Use float.IsNaN to test a reading.
        /// </summary>
        [JsonProperty]
        public DateTime ObservationDT { get; set; } = DateTime.MinValue;

        [JsonProperty]
        public float HighTemp__degC { get; set; } = float.NaN;

        [JsonProperty]
        public float Temp__degC { get; set; } = float.NaN;

        [JsonProperty]
        public float LowTemp__degC { get; set; } = float.NaN;

        [JsonProperty]
        public float Precipitation__mm { get; set; } = float.NaN;

        [JsonProperty]
        public float Wind__km_per_h { get; set; } = float.NaN;

        [JsonProperty]
        public float Humidity__percentage { get; set; } = float.NaN;

        [JsonProperty]
        public float SolarRadiation__w_per_m2 { get; set; } = float.NaN;
    }

    public class ServerSync_WeatherDetail_V2
    {
        /// <summary>
        /// No attributes at all: under Newtonsoft's default every public property serializes under
        /// its own name, so renaming a property changes the JSON key.
        /// </summary>
        public DateTime ObservationDT { get; set; } = DateTime.MinValue;

        public float HighTemp__degC { get; set; } = float.NaN;

        public float Temp__degC { get; set; } = float.NaN;

        public float LowTemp__degC { get; set; } = float.NaN;

        public float Precipitation__mm { get; set; } = float.NaN;

        public float Wind__km_per_h { get; set; } = float.NaN;

        public float Humidity__percentage { get; set; } = float.NaN;

        public float SolarRadiation__w_per_m2 { get; set; } = float.NaN;

        /// <summary>
        /// The fifteen soil moisture columns are doubles, not floats like the readings above, and
        /// also default to NaN.
        /// </summary>
        public double SoilMoisture01__percentage { get; set; } = double.NaN;

        public double SoilMoisture02__percentage { get; set; } = double.NaN;

        public double SoilMoisture03__percentage { get; set; } = double.NaN;

        public double SoilMoisture04__percentage { get; set; } = double.NaN;

        public double SoilMoisture05__percentage { get; set; } = double.NaN;

        public double SoilMoisture06__percentage { get; set; } = double.NaN;

        public double SoilMoisture07__percentage { get; set; } = double.NaN;

        public double SoilMoisture08__percentage { get; set; } = double.NaN;

        public double SoilMoisture09__percentage { get; set; } = double.NaN;

        public double SoilMoisture10__percentage { get; set; } = double.NaN;

        public double SoilMoisture11__percentage { get; set; } = double.NaN;

        public double SoilMoisture12__percentage { get; set; } = double.NaN;

        public double SoilMoisture13__percentage { get; set; } = double.NaN;

        public double SoilMoisture14__percentage { get; set; } = double.NaN;

        public double SoilMoisture15__percentage { get; set; } = double.NaN;
    }

    /// <summary>
    /// The time range can be sent three ways: as ticks, as JSON strings and as DateTime values.
    /// Nothing in this class keeps them in step, so a sender should fill in consistent values.
    /// </summary>
    public class ServerSync_GetWeatherDetailsForField_Request_V1
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public double Latitude { get; set; }

        [JsonProperty]
        public double Longitude { get; set; }

        [JsonProperty]
        public Int64 TimeStampStartTicks { get; set; }

        [JsonProperty]
        public Int64 TimeStampEndTicks { get; set; }

        [JsonProperty]
        public string StartTimeAsJSONString { get; set; } = String.Empty;

        [JsonProperty]
        public string EndTimeAsJSONString { get; set; } = String.Empty;

        /// <summary>
        /// Both DateTime values default to MinValue when they are not set.
        /// </summary>
        [JsonProperty]
        public DateTime StartTime { get; set; } = DateTime.MinValue;

        [JsonProperty]
        public DateTime EndTime { get; set; } = DateTime.MinValue;

        [JsonProperty]
        public string PrimaryWeatherDataSource { get; set; } = string.Empty;
    }

    /// <summary>
    /// V2 keeps only the tick form of the range and adds InterpolateData.
    /// </summary>
    public class ServerSync_GetWeatherDetailsForField_Request_V2
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;

        [JsonProperty]
        public double Latitude { get; set; }

        [JsonProperty]
        public double Longitude { get; set; }

        [JsonProperty]
        public Int64 TimeStampStartTicks { get; set; }

        [JsonProperty]
        public Int64 TimeStampEndTicks { get; set; }

        [JsonProperty]
        public string PrimaryWeatherDataSource { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to true, so a deserialized request that omits the key asks for interpolation.
        /// </summary>
        [JsonProperty]
        public Boolean InterpolateData { get; set; } = true;
    }

    // This object is used for the Get Weather Data request in the live reporting tool.  The properties should remain the same...
    // with maybe some more info added...
    public class ServerSync_GetWeatherSummaryForField_Request
    {
        /// <summary>
        /// Property names become JSON keys as written, so this type uses FieldId and
        /// ChosenStationId where the detail types use ID.
        /// </summary>
        [JsonProperty]
        public Guid FieldId { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public double Latitude { get; set; }

        [JsonProperty]
        public double Longitude { get; set; }

        /// <summary>
        /// long and Int64 are the same type, so these ticks match the detail requests.
        /// </summary>
        [JsonProperty]
        public long TimeStampStartTicks { get; set; }

        [JsonProperty]
        public long TimeStampEndTicks { get; set; }

        //Optional
        [JsonProperty]
        public string PrimaryWeatherDataSource { get; set; } = string.Empty;
    }

    // This object is used for the Get Weather Data request in the live reporting tool.  The properties should remain the same
    // with maybe some more info added...
    #region ServerSync_GetWeatherSummaryForField_Result

    public class ServerSync_GetWeatherSummaryForField_Result
    {
        /// <summary>
        /// Success defaults to false until the reply sets it.
        /// </summary>
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public string Message { get; set; } = string.Empty;

        [JsonProperty]
        public long StartTicks { get; set; }
        [JsonProperty]
        public long EndTicks { get; set; }

        [JsonProperty]
        public string WeatherDataSourceAttempted { get; set; } = String.Empty;

        /// <summary>
        /// Nullable, so a missing soil moisture observation is null rather than the MinValue
        /// default used elsewhere.
        /// </summary>
        [JsonProperty]
        public DateTime? DateOfFirstSoilMoistureObservation { get; set; }
        [JsonProperty]
        public DateTime? DateOfLastSoilMoistureObservation { get; set; }

        [JsonProperty]
        public string ChosenStationId { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenStationName { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenRHStationId { get; set; } = string.Empty;

        [JsonProperty]
        public string ChosenWindStationId { get; set; } = string.Empty;
    }

    #endregion
}

/*
 * Request payload describing a weather station, where the name defaults to UNKNOWN.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class UploadWeatherStationConfigurationDetailsRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// The upload method leaves FieldID and Message at these defaults.
        /// </summary>
        public Guid FieldID { get; set; } = Guid.Empty;
        public string Message { get; set; } = "";
        public string StationID { get; set; } = string.Empty;
        public string StationKey { get; set; } = string.Empty;
        public string StationName { get; set; } = "UNKNOWN";
        /// <summary>
        /// Latitude, longitude and elevation start at the most negative finite double,
        /// double.MinValue, until assigned.
        /// </summary>
        public double Latitude { get; set; } = -1.7976931348623157E+308;
        public double Longitude { get; set; } = -1.7976931348623157E+308;
        public double Elevation__feet { get; set; } = -1.7976931348623157E+308;
    }
}

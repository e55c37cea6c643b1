/*
 * Holds one point record in which every value, including coordinates, readings, dates and flags,
 * is a string that defaults to empty. Callers have to parse numbers and dates themselves and
 * choose a culture to do it. A value missing from the JSON stays an empty string instead of null
 * or zero.
 */
namespace CropRecordsPCL.Sync.LorbeBex.GetLorbebexPoints
{
    public class GetLorbebexPoints_DTO
    {
        /// <summary>
        /// Latitude and Longitude are text, so they must be parsed before being used as
        /// coordinates.
        /// </summary>
        public string Latitude { get; set; } = string.Empty;
        public string Longitude { get; set; } = string.Empty;
        public string EM38QP05 { get; set; } = string.Empty;
        public string EM38QP1 { get; set; } = string.Empty;
        public string EM38IP05 { get; set; } = string.Empty;
        public string EM38IP1 { get; set; } = string.Empty;
        public string TSMQP05 { get; set; } = string.Empty;
        public string TSMQP07 { get; set; } = string.Empty;
        public string TSMQP09 { get; set; } = string.Empty;
        public string TSMQP11 { get; set; } = string.Empty;
        public string TSMIP05 { get; set; } = string.Empty;
        public string TSMIP07 { get; set; } = string.Empty;
        public string TSMIP09 { get; set; } = string.Empty;
        public string TSMIP11 { get; set; } = string.Empty;
        public string Speed { get; set; } = string.Empty;
        public string Temp05 { get; set; } = string.Empty;
        public string Temp1 { get; set; } = string.Empty;
        public string Satellites { get; set; } = string.Empty;
        public string HorizontalDilution { get; set; } = string.Empty;
        public string Altitude { get; set; } = string.Empty;
        /// <summary>
        /// LocalDate is kept as the server's text, with no time zone or format applied here.
        /// </summary>
        public string LocalDate { get; set; } = string.Empty;
        public string Sensor { get; set; } = string.Empty;
        public string LandLocation { get; set; } = string.Empty;
        public string FarmName { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public string Height { get; set; } = string.Empty;
        public string Note { get; set; } = string.Empty;
        public string BorderOffset { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string SupplyVoltage { get; set; } = string.Empty;
        public string CPUTemp { get; set; } = string.Empty;
        /// <summary>
        /// GPSValid is a string rather than a bool, so checking validity means comparing text.
        /// </summary>
        public string GPSValid { get; set; } = string.Empty;
        public string FixTime { get; set; } = string.Empty;
        public string FixQuality { get; set; } = string.Empty;
        public string TrackAngle { get; set; } = string.Empty;
    }
}

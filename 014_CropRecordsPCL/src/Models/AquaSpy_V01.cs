/*
 * Holds one station's readings: a version tag, a location, a station name and a list of
 * timestamped rows. Each row carries MS, three sets of twelve numbered values and three weather
 * figures. Every numeric field starts at double.MinValue and the timestamp at DateTime.MinValue,
 * so a field never filled in can be told from a real zero. The station and each row carry separate
 * version tags with different text.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public class AquaSpy_V01
    {
        public string version { get; set; } = "VERSION_001";
        /// <summary>
        /// double.MinValue marks an unset coordinate, because 0 is a valid latitude or longitude;
        /// test for equality with double.MinValue rather than for zero.
        /// </summary>
        public double latitude { get; set; } = double.MinValue;
        public double longitude { get; set; } = double.MinValue;
        public string stationName { get; set; } = string.Empty;
        /// <summary>
        /// The row list starts empty rather than null, so callers can Add rows at once without a
        /// null check.
        /// </summary>
        public List<AquaSpy_Row_V01> rows { get; set; } = new();

        public AquaSpy_V01()
        {
            // Field initializers run before the constructor body, so this sets the same
            // "VERSION_001" already assigned and the result is unchanged.
            version = "VERSION_001";
        }
    }

    public class AquaSpy_Row_V01
    {
        /// <summary>
        /// The row tag reads "V01", not the "VERSION_001" used by the station class, so code that
        /// checks versions must compare against the right string for each type.
        /// </summary>
        public string version { get; set; } = "V01";
        public DateTime Read_TimeStamp { get; set; } = DateTime.MinValue;
        public double MS { get; set; } = double.MinValue;
        public double M01 { get; set; } = double.MinValue;
        public double M02 { get; set; } = double.MinValue;
        public double M03 { get; set; } = double.MinValue;
        public double M04 { get; set; } = double.MinValue;
        public double M05 { get; set; } = double.MinValue;
        public double M06 { get; set; } = double.MinValue;
        public double M07 { get; set; } = double.MinValue;
        public double M08 { get; set; } = double.MinValue;
        public double M09 { get; set; } = double.MinValue;
        public double M10 { get; set; } = double.MinValue;
        public double M11 { get; set; } = double.MinValue;
        public double M12 { get; set; } = double.MinValue;
        public double C01 { get; set; } = double.MinValue;
        public double C02 { get; set; } = double.MinValue;
        public double C03 { get; set; } = double.MinValue;
        public double C04 { get; set; } = double.MinValue;
        public double C05 { get; set; } = double.MinValue;
        public double C06 { get; set; } = double.MinValue;
        public double C07 { get; set; } = double.MinValue;
        public double C08 { get; set; } = double.MinValue;
        public double C09 { get; set; } = double.MinValue;
        public double C10 { get; set; } = double.MinValue;
        public double C11 { get; set; } = double.MinValue;
        public double C12 { get; set; } = double.MinValue;
        public double T01 { get; set; } = double.MinValue;
        public double T02 { get; set; } = double.MinValue;
        public double T03 { get; set; } = double.MinValue;
        public double T04 { get; set; } = double.MinValue;
        public double T05 { get; set; } = double.MinValue;
        public double T06 { get; set; } = double.MinValue;
        public double T07 { get; set; } = double.MinValue;
        public double T08 { get; set; } = double.MinValue;
        public double T09 { get; set; } = double.MinValue;
        public double T10 { get; set; } = double.MinValue;
        public double T11 { get; set; } = double.MinValue;
        public double T12 { get; set; } = double.MinValue;
        /// <summary>
        /// The double underscore splits the quantity from its unit: degrees Fahrenheit, percent
        /// relative humidity and inches of precipitation.
        /// </summary>
        public double Temp__degF { get; set; } = double.MinValue;
        public double Humidity__relPercentage { get; set; } = double.MinValue;
        public double Precipitation__inch { get; set; } = double.MinValue;

        public AquaSpy_Row_V01()
        {
            version = "V01";
        }
    }
}

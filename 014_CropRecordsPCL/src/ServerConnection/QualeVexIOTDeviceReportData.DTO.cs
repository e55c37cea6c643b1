/*
 * Report data for a device: a reading time as a string, position, rainfall and per-sensor arrays
 * of moisture and temperature measurements.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTDeviceReportDataDTO
    {
        public string Serial { get; set; }
        public string DateUTC { get; set; }
        public double Lat { get; set; }
        public double Long { get; set; }
        public int PositionAccuracy { get; set; }
        public double Rainfall { get; set; }
        /// <summary>
        /// A public field with no initializer, so it is null until set.
        /// </summary>
        public List<QualeVexIOTDeviceReportMeasurementsDTO> Measurements;
    }

    public class QualeVexIOTDeviceReportMeasurementsDTO
    {
        public string DevId { get; set; }
        public double[] MoistureMeasurements { get; set; }
        public double[] TemperatureMeasurements { get; set; }
    }
}

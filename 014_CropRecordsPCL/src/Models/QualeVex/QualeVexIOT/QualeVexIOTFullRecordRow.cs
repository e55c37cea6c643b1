/*
 * Flat row that carries one record's context fields next to its rainfall, soil-moisture and
 * soil-temperature columns, so a single joined result row can hold all the parts of a record at
 * once.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    /// <summary>
    /// Lightweight row returned by the JOIN query that reconstitutes a full
    /// SWAT! Water IOT record.
    /// </summary>
    public class QualeVexIOTFullRecordRow
    {
        public Guid RecordId { get; set; }

        // Context
        public Guid QualevexiotQueueMessageId { get; set; }
        /// <summary>
        /// Context columns match the fields of QualeVexIOTRecordDto, so one row's context can fill
        /// a record DTO.
        /// </summary>
        public int QualeVexIOTSystemSerialNumber { get; set; }
        public int SequenceNumber { get; set; }
        public long RetrievedTicks { get; set; }

        // Rainfall (optional)
        public Guid QualeVexIOTRainfallAnalogueId { get; set; }
        public double RainfallValue { get; set; }
        /// <summary>
        /// Defaults to an empty string, so the key is never null unless a caller sets it to null.
        /// </summary>
        public string RainfallAnalogueKey { get; set; } = "";

        // Soil moisture (optional)
        public Guid QualeVexIOTSoilMoistureId { get; set; }
        public string QualeVexIOTDeviceId { get; set; }
        public int DeviceAddress { get; set; }
        public int Zone { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double DepthOffsetCm { get; set; }
        /// <summary>
        /// Moisture and temperature each carry their own device-depth id, so the two readings in
        /// one row are tracked separately.
        /// </summary>
        public Guid QualeVexIOTDeviceDepthIdMoisture { get; set; }
        public double SoilMoistureValue { get; set; }

        // Soil temperature (optional)
        public Guid QualeVexIOTTemperatureId { get; set; }
        public Guid QualeVexIOTDeviceDepthIdTemperature { get; set; }
        public double TemperatureValue { get; set; }
    }
}

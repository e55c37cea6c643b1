/*
 * Defines the soil moisture over time request, a serial number with a start and end date, and its
 * result. Each per-zone result record has three threshold values, a frozen-data flag, and a dated
 * series of available-water readings, each with its own frozen flag.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTGetSoilMoistureForTimeRequestDto : BaseRequestDTO
    {
        public int SystemSerialNumber { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    // Result DTOs
    public class SoilMoistureTimeData
    {
        public DateTime Date { get; set; }
        public double AvailableWaterMm { get; set; }    // Available water in millimeters
        public bool IsFrozen { get; set; }
    }

    public class SoilMoistureForTimeRecord
    {
        public int SwatZone { get; set; }

        /// <summary>
        /// Derived from SwatZone on each read; a SwatZone of 2 yields "Zone 2".
        /// </summary>
        public string SwatZoneName => $"Zone {SwatZone}";    // SWAT Zone display name

        // Threshold values for this SWAT zone
        public double SwsThreshold { get; set; }
        public double RawThreshold { get; set; }
        public double PawThreshold { get; set; }

        public List<SoilMoistureTimeData> Data { get; set; } = new List<SoilMoistureTimeData>();    // Time series data for this zone

        public bool HasFrozenData { get; set; }
    }

    public class QualeVexIOTGetSoilMoistureForTimeResultDto : BaseResultDTO<IEnumerable<SoilMoistureForTimeRecord>>
    {
    }
}

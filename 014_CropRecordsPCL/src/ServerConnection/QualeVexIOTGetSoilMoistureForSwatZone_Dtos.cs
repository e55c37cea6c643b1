/*
 * Defines the per-zone soil moisture request, a serial number and a date, and its result. Each
 * result record holds a zone's three thresholds, its available water and field capacity deficit in
 * millimetres, and a frozen-data flag.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTGetSoilMoistureForSwatZoneRequestDTO : BaseRequestDTO
    {
        public int SystemSerialNumber { get; set; }
        public DateTime Date { get; set; }
    }

    // Result DTOs
    public class SoilMoistureForSwatZoneRecord
    {
        public int SwatZone { get; set; }

        // Threshold values for this SWAT Zone
        public double SevereThreshold { get; set; }
        public double StressThreshold { get; set; }
        public double NoStressThreshold { get; set; }
        /// <summary>
        /// Read-only alias of NoStressThreshold; setting NoStressThreshold to 120 makes
        /// MaxPotential 120, and it cannot be set on its own.
        /// </summary>
        public double MaxPotential => NoStressThreshold;

        // Current conditions for this SWAT Zone
        public double AvailableWaterMm { get; set; }
        public double FieldCapacityDeficitMm { get; set; }

        public bool HasFrozenData { get; set; }
    }

    public class QualeVexIOTGetSoilMoistureForSwatZoneResultDTO : BaseResultDTO<IEnumerable<SoilMoistureForSwatZoneRecord>>
    {
    }
}

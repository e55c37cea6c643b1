/*
 * Defines the soil moisture by depth request, a serial number and one date, and its result. The
 * result is a set of per-zone records, each with a list of depth readings that carry available
 * water, three stress values, and frozen and valid flags.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTGetSoilMoistureForDepthRequestDTO : BaseRequestDTO
    {
        public int SystemSerialNumber { get; set; }
        public DateTime Date { get; set; }
    }

    // Result DTOs
    public class SoilMoistureDepthData
    {
        public double Depth { get; set; }
        public double AvailableWater { get; set; }
        public double SevereWaterStress { get; set; }
        public double WaterStress { get; set; }
        public double NoStress { get; set; }
        public bool IsFrozen { get; set; }
        public bool IsValid { get; set; }
    }

    // Record for each Zone/Depths
    public class SoilMoistureForDepthRecord
    {
        public int Zone { get; set; }

        /// <summary>
        /// Computed from Zone on each read and never stored; a Zone of 3 gives "Zone 3".
        /// </summary>
        public string ZoneName => $"Zone {Zone}";    // Zone display name

        public List<SoilMoistureDepthData> Data { get; set; } = new List<SoilMoistureDepthData>();    // Data points for this zone
    }

    public class QualeVexIOTGetSoilMoistureForDepthResultDTO : BaseResultDTO<System.Collections.Generic.IEnumerable<SoilMoistureForDepthRecord>>
    {
    }
}

/*
 * Holds a field's soil properties as a flat list of rows keyed by zone number and depth in inches.
 * AddZonesAtDepth seeds ten zeroed rows for one depth and skips pairs already present.
 * GetFieldSoilPropertiesForZoneAtDepth looks a row up by the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models
{
    public class FieldSoilPropertiesTable
    {
        /// <summary>
        /// Has no access modifier, so it is private; it is stamped in UTC when the table is
        /// constructed.
        /// </summary>
        DateTime DateCreated { get; set; } = DateTime.UtcNow;

        public List<FieldSoilPropertiesTable_Zone> Zones { get; set; } = new List<FieldSoilPropertiesTable_Zone>();


        /// <summary>
        /// Creates zones 1 to 10 for the given depth; calling it twice with 12 adds ten rows only
        /// once, and a later call with 24 adds ten more, giving twenty.
        /// </summary>
        public void AddZonesAtDepth(int inchDepth)
        {
            //add rows by specifying depth

            for (int zone = 1; zone <= 10; zone++)
            {
                FieldSoilPropertiesTable_Zone fieldSoilPropertiesTable_Zone;
                // The int depth is compared against the double Depth_Inches, so 12 matches a
                // stored 12.0 but never 12.5.
                bool zoneexists = Zones.Any(t => t.Depth_Inches == inchDepth && t.Zone == zone);
                if (zoneexists == false)
                {
                    // Every numeric value starts at zero and the classification at "UNKNOWN"; the
                    // two matric potential properties are not set here and stay at their default
                    // of zero.
                    fieldSoilPropertiesTable_Zone = new FieldSoilPropertiesTable_Zone()
                    {
                        Depth_Inches = inchDepth,
                        Sand_Percentage = 0,
                        Silt_Percentage = 0,
                        Clay_Percentage = 0,
                        OrganicMatter_Percentage = 0,
                        Gravels_Percentage = 0,
                        DensityFactor_Unitless = 0,
                        Salinity_DsPerM = 0,

                        SoilClassification_String = "UNKNOWN",
                        AvailableWater_CmPerCm = 0,
                        FieldCapacity_PercentageVolume = 0,
                        MatricBulkDensity_GramsPerCm3 = 0,
                        InfiltrationFromPaper_MmPerHr = 0,
                        InfiltrationFromProgram_MmPerHr = 0,
                        Saturation_PercentageVolume = 0,
                        TextureClass_Unitless = 0,
                        WiltingPoint_PercentageVolume = 0,
                        AvailableWaterHoldingCapacity_InPerFt = 0,
                        AvailableWaterHoldingCapacity_mmPer30cm = 0,
                        StartingMoisture__mm = 0,

                        Zone = zone
                    };

                    Zones.Add(fieldSoilPropertiesTable_Zone);
                }
            }
        }


        /// <summary>
        /// Returns null when no row has this zone and depth; if duplicates were added to Zones
        /// directly, the first in list order wins.
        /// </summary>
        public FieldSoilPropertiesTable_Zone GetFieldSoilPropertiesForZoneAtDepth(int zone, int depthInches)
        {
            var retTable =
                Zones.FirstOrDefault(t => t.Zone == zone && t.Depth_Inches == depthInches);

            return retTable;
        }
    }

    /// <summary>
    /// One row of soil data; the suffix on each property name gives its unit.
    /// </summary>
    public class FieldSoilPropertiesTable_Zone
    {
        public int Zone { get; set; }

        public double Depth_Inches { get; set; }

        public double Sand_Percentage { get; set; }

        public double Silt_Percentage { get; set; }

        public double Clay_Percentage { get; set; }

        public double OrganicMatter_Percentage { get; set; }

        public double Gravels_Percentage { get; set; }

        public double DensityFactor_Unitless { get; set; }

        public double Salinity_DsPerM { get; set; }


        public double AvailableWater_CmPerCm { get; set; }
        public double FieldCapacity_PercentageVolume { get; set; }
        /// <summary>
        /// Defaults to empty, but rows created by AddZonesAtDepth get "UNKNOWN" instead.
        /// </summary>
        public string SoilClassification_String { get; set; } = "";
        public double MatricBulkDensity_GramsPerCm3 { get; set; }
        public double InfiltrationFromPaper_MmPerHr { get; set; }
        public double InfiltrationFromProgram_MmPerHr { get; set; }
        public double Saturation_PercentageVolume { get; set; }
        public double TextureClass_Unitless { get; set; }
        public double WiltingPoint_PercentageVolume { get; set; }
        public double AvailableWaterHoldingCapacity_InPerFt { get; set; }
        public double AvailableWaterHoldingCapacity_mmPer30cm { get; set; }
        public double StartingMoisture__mm { get; set; }
        public double MatricPotential__kPa { get; set; }
        public double MatricPlusOsmoticPotential__kPa { get; set; }
    }
}

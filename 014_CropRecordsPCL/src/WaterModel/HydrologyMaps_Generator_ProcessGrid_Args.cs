/*
 * Holds every input of one hydrology map request. ProcessGrid serializes it to the diagnostics
 * directory, validates its dates, save flags and final grid type, and passes it on to the weather
 * loader and the selected grid generator.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel.HydrologyGrids;
using Newtonsoft.Json;

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// OptOut serialization writes every public member unless it is marked JsonIgnore, so the
    /// weather collections are included in the output.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class HydrologyMaps_Generator_ProcessGrid_Args
    {
        public bool SaveHydrologyGrid { get; set; }
        public bool SaveKMZ { get; set; }
        public bool WarnMe { get; set; }
        public DateTime FarmingSeasonEndToUseInCalculation { get; set; }
        public DateTime MMAvailableWaterLKGDT { get; set; }
        public double MMAvailableWaterLKG { get; set; }
        public DateTime PercentAvailablewaterDateTime { get; set; }
        public double PercentWaterUsedPerDay { get; set; }
        public int PercentAvailableWaterZone { get; set; }
        /// <summary>
        /// Path and name strings default to empty rather than null.
        /// </summary>
        public string SaveHydrologyGridPath { get; set; } = "";
        public string HydrologyKMZSavePath { get; set; } = "";
        public string ZoneMapPath { get; set; } = "";
        public HydrologyGridType SelectedHydrologyGrid { get; set; }
        public IHydrologyGridDepth HydrologyGridDepth { get; set; }
        public string ElevationGridPath { get; set; } = "";
        public string SelectedGridSmoothing { get; set; } = "";
        public DateTime ModelStartDate { get; set; }
        public DateTime FarmingSeasonStart { get; set; }
        public DateTime FarmingSeasonEnd { get; set; }
        public List<string> SelectedHydrologyDepthsInInches { get; set; } = new List<string>();
        public HydrologyFinalGridType FinalGridType { get; set; }
        public double SoilMoisture__percentage { get; set; }
        public string MMToFloodGridFilename { get; set; } = "";

        /// <summary>
        /// Excluded from JSON, so the diagnostics location is not itself written into the
        /// diagnostics output.
        /// </summary>
        [JsonIgnore]
        public QualeVexDiagnosticsDirectory QualeVexDiagnosticsDirectory { get; set; }
        public HourlyWeatherCollection HourlyWeather { get; set; }
        public DailyWeatherCollection DailyWeather { get; set; }
    }
}

/*
 * Holds the outcome of a grid-processing run and, separately, of a single-date recalculation.
 * ProcessGridResult is opt-in for JSON, so only members marked [JsonProperty] are serialized; Grid
 * and DebugMessages exist only in memory.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.GIS.SurferGrid;
using Newtonsoft.Json;

namespace CropRecordsPCL.WaterModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ProcessGridResult
    {
        [JsonProperty] public bool Success { get; set; }
        [JsonProperty] public HydrologyMaps_Generator_ProcessGrid_Args ProcessGridArgs { get; set; }
        /// <summary>
        /// Lists start empty rather than null, so callers can add errors or results without a null
        /// check.
        /// </summary>
        [JsonProperty] public List<HydrologyMaps_Error> ErrorsAndWarnings { get; set; } = new List<HydrologyMaps_Error>();

        public List<string> DebugMessages { get; set; } = new List<string>();


        public Grid Grid { get; set; }

        [JsonProperty] public string GridFileWritePath { get; set; } = "";
        [JsonProperty] public string KmzFileWritePath { get; set; } = "";

        [JsonProperty] public long ElapsedMilliseconds { get; set; }

        /// <summary>
        /// Only the in-memory grid reference is dropped; paths, errors and generator results stay.
        /// </summary>
        public void ClearGrids()
        {
            this.Grid = null;
        }

        [JsonProperty] public List<HydrologyMaps_Generator_Result> GeneratorResults { get; set; } = new List<HydrologyMaps_Generator_Result>();
        
    }
   
    public class RecalculateGridsForSingleDate_Result
    {
        public bool Success { get; set; }

        public List<string> DebugMessages { get; set; } = new List<string>();

        public DateTime LocalDateTimeToRunWaterModelsAt { get; set; }

        public int UtmZone { get; set; }


        public GenerateWaterMapsResult GenerateWaterMapsResult { get; set; }
    }
}

/*
 * Carries the outcome of processing and combining depth grids: the success flag, the combined and
 * tracked grids, evapotranspiration data, and the per-depth generator results with collected
 * errors.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.WaterModel
{
    public class ProcessAndCombineDepthGridsResult
    {
        public bool Success { get; set; }
        public Grid FinalGrid { get; set; }
        public Grid TrackedGrid { get; set; }
        public EvapotranspirationCollection EvapotranspirationCollection { get; set; }
        public List<HydrologyMaps_Error> ErrorsAndWarnings { get; set; } = new List<HydrologyMaps_Error>();
        public List<HydrologyMaps_Generator_Result> GeneratorResults { get; set; } = new List<HydrologyMaps_Generator_Result>();
    }
}

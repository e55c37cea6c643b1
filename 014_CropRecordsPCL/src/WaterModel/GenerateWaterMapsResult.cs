/*
 * Outcome of one GenerateWaterMaps run: the zone map path used, debug messages, and one entry per
 * grid type tried.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.WaterModel;

public class GenerateWaterMapsResult
{
    public List<string> DebugMessages { get; set; } = new List<string>();

    public bool Success { get; set; }

    public string ZoneMapPath { get; set; } = "";

    public List<GenerateSingleTypeOfWaterMapResult> GenerateSingleTypeOfWaterMapResults { get; set; } = new List<GenerateSingleTypeOfWaterMapResult>();
}

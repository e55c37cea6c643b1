/*
 * Carries the outcome of one grid type's attempt: title, season window, .grd and .kmz paths, the
 * ProcessGrid result and debug messages. ProcessGridResult stays null when paths failed or an
 * exception was caught.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.WaterModel;

public class GenerateSingleTypeOfWaterMapResult
{
    public List<string> DebugMessages { get; set; } = new List<string>();

    public bool Success { get; set; }

    public string HydrologyGridType { get; set; } = "";

    public DateTime FarmingSeasonStart { get; set; }

    public DateTime FarmingSeasonEnd { get; set; }

    public string HydrologyGridSavePath { get; set; } = "";

    public string HydrologyKMZSavePath { get; set; } = "";

    public ProcessGridResult ProcessGridResult { get; set; }
}

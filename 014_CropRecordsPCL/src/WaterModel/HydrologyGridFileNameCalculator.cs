/*
 * Builds the relative .grd path for a hydrology grid as WaterMaps\<year>\<FileName>[-<depth
 * text>]-<suffix>-<MM>_<dd>[_<HH>].grd, with backslash separators. Dynamic grids take the year,
 * month and day from the season end. Other grids take them from the current clock, so the same
 * arguments give different names on different days.
 */
using System;
using CropRecordsPCL.WaterModel.HydrologyGrids;

namespace CropRecordsPCL.WaterModel;

[SRDISingleton]
public class HydrologyGridFileNameCalculator
{
    private readonly string _waterMapsBasePath = "WaterMaps\\";

    public string CalculateHydrologyGridFileName(HydrologyGridType selectedHydrologyGrid, HydrologyFinalGridType finalGridType, DateTime farmingSeasonEnd, int farmingSeasonEndHour, int selectedHydrologyDepthInInches, string gridDepthToGenerate = "")
    {
        // A null grid type returns only the base folder, with no file name or extension.
        if (selectedHydrologyGrid == null) return _waterMapsBasePath;

        DateTime currentDate = DateTime.Now;

        string hydrologyGridSavePath;

        hydrologyGridSavePath = _waterMapsBasePath;
        if (selectedHydrologyGrid.DynamicGrid)
        {
            hydrologyGridSavePath += farmingSeasonEnd.Year.ToString();
        }
        else
        {
            hydrologyGridSavePath += currentDate.Year.ToString();
        }
        DateTime finalFarmingSeasonEnd = new DateTime(farmingSeasonEnd.Year, farmingSeasonEnd.Month, farmingSeasonEnd.Day, farmingSeasonEndHour, 0, 0);

        hydrologyGridSavePath += @"\";

        if (selectedHydrologyGrid.FileName != "")
        {
            hydrologyGridSavePath += selectedHydrologyGrid.FileName;
        }
        else
        {
            // An empty FileName throws, and so does a final grid type other than Normal, Total or
            // RootingDepth below.
            throw new Exception("CROP RECORDS ERROR: Hydrology Grid type not defined to save the grid. The supplied grid was \"" + selectedHydrologyGrid + "\"");
        }
        // Optional depth text has its spaces turned into underscores; for example, "12 Inches"
        // adds -12_Inches.
        if (gridDepthToGenerate != "")
        {
            hydrologyGridSavePath += "-";
            hydrologyGridSavePath += gridDepthToGenerate.Replace(' ', '_');
        }

        // Normal appends the depth number, for example -12; Total and RootingDepth append -TG and
        // -RD and ignore the depth.
        if (finalGridType == HydrologyFinalGridType.Normal)
        {
            hydrologyGridSavePath += @"-";
            hydrologyGridSavePath += selectedHydrologyDepthInInches.ToString();
        }
        else if (finalGridType == HydrologyFinalGridType.Total)
        {
            hydrologyGridSavePath += @"-";
            hydrologyGridSavePath += @"TG";
        }
        else if (finalGridType == HydrologyFinalGridType.RootingDepth)
        {
            hydrologyGridSavePath += @"-";
            hydrologyGridSavePath += @"RD";
        }
        else
        {
            throw new Exception("All grid types to generate are false.");
        }
        hydrologyGridSavePath += @"-";

        // Month and day are zero-padded to two digits, so month 3 and day 7 give -03_07.
        if (selectedHydrologyGrid.DynamicGrid)
        {
            hydrologyGridSavePath += farmingSeasonEnd.Month.ToString("00");
        }
        else
        {
            hydrologyGridSavePath += currentDate.Month.ToString("00");
        }
        hydrologyGridSavePath += @"_";
        if (selectedHydrologyGrid.DynamicGrid)
        {
            hydrologyGridSavePath += farmingSeasonEnd.Day.ToString("00");
        }
        else
        {
            hydrologyGridSavePath += currentDate.Day.ToString("00");
        }
        // Hour 0 adds nothing, so a midnight end gives the same name as one with no hour; hour 6
        // adds _06.
        if (farmingSeasonEndHour != 0)
        {
            hydrologyGridSavePath += @"_";
            hydrologyGridSavePath += farmingSeasonEndHour.ToString("00");
        }

        hydrologyGridSavePath += ".grd";

        return hydrologyGridSavePath;
    }
}

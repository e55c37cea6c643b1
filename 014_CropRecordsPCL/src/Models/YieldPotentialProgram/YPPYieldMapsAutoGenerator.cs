using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsPCL.TalreVans;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

/// <summary>
/// Builds the yield map and its legend for one crop planting from the planting's yield grid: ten
/// red-yellow-green-blue ranges over two standard deviations, as the yield grids are saved with.
/// </summary>
[SRDISingleton]
public class YPPYieldMapsAutoGenerator
{
    /// <summary>
    /// Without a yield grid nothing is made. A dry run makes nothing either.
    /// </summary>
    public async Task<AutoGenerateYPPResult> AutoGenerateYieldMaps(AutoGenerateYPPSettings autoGenerateYppSettings,
        ICropPlanting cropPlanting,
        string yieldMapGridPath,
        IFileSyncTopicBase gkFieldTopic)
    {
        var result = new AutoGenerateYPPResult();
        if (autoGenerateYppSettings.DryRun || !File.Exists(yieldMapGridPath))
        {
            return result;
        }

        var yieldMapGrid = GridLoader.LoadGridFromFile<YieldMapGrid>(yieldMapGridPath);
        var thematicRange = GridThematicRangeFinder.GetGridThematicRange(yieldMapGrid, GridColorMapTypes.RedYellowGreenBlue, 10, ThematicRangeType.TwoStdDev, true);

        AutoGenerateYieldMap(autoGenerateYppSettings, cropPlanting, yieldMapGrid, thematicRange, result);
        AutoGenerateYieldMapLegend(autoGenerateYppSettings, cropPlanting, yieldMapGrid, thematicRange, result);

        return await Task.FromResult(result).ConfigureAwait(false);
    }

    private static void AutoGenerateYieldMap(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting,
        YieldMapGrid yieldMapGrid, GridThematicRange thematicRange, AutoGenerateYPPResult result)
    {
        var image = cropPlanting.YPPYieldMap();
        if (image.MapExists() && !autoGenerateYppSettings.OverwriteYPPCharts) { return; }

        using var tempFolder = new DisposableTempFilesFolder();
        var mapImagePath = Path.Combine(tempFolder.FolderPath, "yieldmap.jpg");
        SurferGridToBitmapConverter.SaveAsJpg(yieldMapGrid, new GridColorMapper_ThematicRange(thematicRange), mapImagePath);

        if (File.Exists(mapImagePath))
        {
            image.SetFilePathAndSave(mapImagePath);
            result.FilesChanged.Add("YieldMap");
        }
    }

    /// <summary>
    /// One legend row a range, from the lowest, labelled with the range's limits; the open ends of
    /// the first and last ranges show the grid's own lowest and highest yield.
    /// </summary>
    private static void AutoGenerateYieldMapLegend(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting,
        YieldMapGrid yieldMapGrid, GridThematicRange thematicRange, AutoGenerateYPPResult result)
    {
        var image = cropPlanting.YPPYieldMapLegend();
        if (image.MapExists() && !autoGenerateYppSettings.OverwriteYPPCharts) { return; }

        var values = new List<string>();
        var labels = new List<string>();
        var colors = new List<SKColor>();
        foreach (var range in thematicRange.Ranges)
        {
            var min = Math.Max(range.RangeStats.MinimumValue, yieldMapGrid.ValueLow);
            var max = Math.Min(range.RangeStats.MaximumValue, yieldMapGrid.ValueHigh);
            values.Add($"{min:0} - {max:0}");
            labels.Add("");
            colors.Add(range.ThemeColor.FromWebSnapColor());
        }

        using var tempFolder = new DisposableTempFilesFolder();
        var legendPath = Path.Combine(tempFolder.FolderPath, "yieldmaplegend.png");
        new MultiZoneColoredMapLegendWithLabelsGenerator().GenerateMultiZoneLegend(labels, values, colors.ToArray(), "", legendPath, yieldMapGrid.Units, 100, false);

        if (File.Exists(legendPath))
        {
            image.SetFilePathAndSave(legendPath);
            result.FilesChanged.Add("YieldMapLegend");
        }
    }
}

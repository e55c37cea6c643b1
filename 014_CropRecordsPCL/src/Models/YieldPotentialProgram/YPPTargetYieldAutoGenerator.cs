using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.GIS.TargetYield;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetYieldByZoneChart;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

/// <summary>
/// Builds the target yield (yield goal) map, its legend and the actual vs target yield chart for
/// one crop planting, from the yield goals of its ten zones spread over the soil-zone grid.
/// </summary>
[SRDISingleton]
public class YPPTargetYieldAutoGenerator
{
    private readonly TargetYieldMapSaver _targetYieldMapSaver;

    public YPPTargetYieldAutoGenerator(TargetYieldMapSaver targetYieldMapSaver)
    {
        _targetYieldMapSaver = targetYieldMapSaver;
    }

    /// <summary>
    /// The yield goal of each zone, zone 1 first.
    /// </summary>
    public TargetYieldByZone GetTargetYieldByZone(List<ICropPlantingZoneYield> cropPlantingZoneYields)
    {
        return new TargetYieldByZone(cropPlantingZoneYields.Select(t => t.YieldGoal).ToArray());
    }

    /// <summary>
    /// A planting whose zones have no yield goal gets nothing. The grid is saved beside the yield
    /// maps only when the settings ask for yield grids and it is no dry run.
    /// </summary>
    public async Task<AutoGenerateYPPResult> AutoGenerateTargetYield(AutoGenerateYPPSettings autoGenerateYppSettings,
        ICropPlanting cropPlanting,
        IClientDeviceUser clientDeviceUser,
        SwatMapGrid swatMapGrid,
        IFileSyncTopicBase gkFieldTopic)
    {
        var result = new AutoGenerateYPPResult();
        var cropPlantingZoneYields = cropPlanting.ICropPlantingZoneYieldsForTenZones();
        var targetYieldByZone = GetTargetYieldByZone(cropPlantingZoneYields);
        if (targetYieldByZone.Length == 0 || targetYieldByZone.MaxTargetYield <= 0)
        {
            return result;
        }

        var targetYieldGrid = TargetYieldMapGenerator.GenerateTargetYieldMap(swatMapGrid, targetYieldByZone);
        var thematicRange = GetTargetYieldThematicRange(targetYieldByZone);
        var units = cropPlantingZoneYields.FirstOrDefault()?.YieldUnit ?? "";

        if (autoGenerateYppSettings.SaveYieldGrids && !autoGenerateYppSettings.DryRun && gkFieldTopic != null)
        {
            _targetYieldMapSaver.SaveAsGrd(targetYieldGrid, thematicRange, cropPlanting, gkFieldTopic, autoGenerateYppSettings.GridSavingSuffix);
            result.FilesChanged.Add("Yield Goal" + autoGenerateYppSettings.GridSavingSuffix + ".grd");
        }

        if (autoGenerateYppSettings.DryRun)
        {
            return result;
        }

        SaveImage(autoGenerateYppSettings, cropPlanting.YPPTargetYieldMap(), "targetyieldmap.jpg", result, path =>
            SurferGridToBitmapConverter.SaveAsJpg(targetYieldGrid, new GridColorMapper_ThematicRange(thematicRange), path));

        SaveImage(autoGenerateYppSettings, cropPlanting.YPPTargetYieldMapLegend(), "targetyieldmaplegend.png", result, path =>
            TargetYieldByZoneLegendGenerator.GenerateLegend(targetYieldByZone.MinTargetYield, targetYieldByZone.MaxTargetYield, path, units));

        SaveImage(autoGenerateYppSettings, cropPlanting.YPPActualVsTargetYieldChart(), "actualvstargetyieldchart.png", result, path =>
            new ActualvsTargetYieldByZoneChartGenerator().DrawChart(targetYieldByZone.ToList(), cropPlantingZoneYields.Select(t => t.YieldAverage).ToList(), units, path));

        return await Task.FromResult(result).ConfigureAwait(false);
    }

    /// <summary>
    /// Ten equal ranges from the lowest to the highest yield goal, in the colours of the target
    /// yield legend.
    /// </summary>
    private static GridThematicRange GetTargetYieldThematicRange(TargetYieldByZone targetYieldByZone)
    {
        var thematicRange = new GridThematicRange();
        foreach (var color in TenZoneRainbowSpecialLegendColors.SKColorList())
        {
            thematicRange.Ranges.Add(new ThemeRange
            {
                ThemeColor = BitConverter.ToInt32(new byte[] { color.Red, color.Green, color.Blue, 0 }, 0).ToString()
            });
        }

        thematicRange.CalculateBucketLimits(ThematicRangeType.EqualInterval, new GridColorRange(targetYieldByZone.MinTargetYield, targetYieldByZone.MaxTargetYield));
        return thematicRange;
    }

    /// <summary>
    /// Draws one image into a temp folder and stores it as the planting's summary image, unless one
    /// exists already and charts are not to be overwritten.
    /// </summary>
    private static void SaveImage(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlantingSummaryImage image, string fileName,
        AutoGenerateYPPResult result, Action<string> draw)
    {
        if (image.MapExists() && !autoGenerateYppSettings.OverwriteYPPCharts) { return; }

        using var tempFolder = new DisposableTempFilesFolder();
        var path = Path.Combine(tempFolder.FolderPath, fileName);
        draw(path);

        if (File.Exists(path))
        {
            image.SetFilePathAndSave(path);
            result.FilesChanged.Add(Path.GetFileNameWithoutExtension(fileName));
        }
    }
}

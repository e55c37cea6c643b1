/*
 * Produces the multi-year yield images for a crop planting: a map legend, the multi-year yield map
 * and a yield-by-zone percentage chart. It skips the same cases as the stability images: nothing
 * is made on a dry run or with fewer than three yield grids, and an existing image is replaced
 * only when OverwriteYPPCharts is set. Each image is drawn to a temporary PNG and saved onto the
 * planting only if the file exists. Only the map step contributes to the returned result.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsPCL.SwatMaps;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.YieldPotentialProgram.MultiYearYield;
using RenraTec.SwatMaps.MultiYearYieldByZoneChart;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

[SRDISingleton]
public class YPPMultiYearYieldMapAutoGenerator
{
    private readonly MultiYearYieldMapLegendGenerator _multiYearYieldMapLegendGenerator;
    private readonly MultiYearYieldByZoneChartGenerator _multiYearYieldByZoneChartGenerator;
    private readonly MultiYearYieldByZonePercentageCalculator _multiYearYieldByZonePercentageCalculator;
    private readonly MultiYearYieldMapGenerator _multiYearYieldMapGenerator;

    public YPPMultiYearYieldMapAutoGenerator(MultiYearYieldMapLegendGenerator multiYearYieldMapLegendGenerator, MultiYearYieldByZoneChartGenerator multiYearYieldByZoneChartGenerator, MultiYearYieldByZonePercentageCalculator multiYearYieldByZonePercentageCalculator, MultiYearYieldMapGenerator multiYearYieldMapGenerator)
    {
        _multiYearYieldMapLegendGenerator = multiYearYieldMapLegendGenerator;
        _multiYearYieldByZoneChartGenerator = multiYearYieldByZoneChartGenerator;
        _multiYearYieldByZonePercentageCalculator = multiYearYieldByZonePercentageCalculator;
        _multiYearYieldMapGenerator = multiYearYieldMapGenerator;
    }

    /// <summary>
    /// The grids and field topic are used only by the map step; the legend needs neither, and the
    /// chart works from the planting alone.
    /// </summary>
    public async Task<AutoGenerateYPPResult> GenerateMultiYearYieldMapAndLegend(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting, List<CropYearAndYieldGrid> cropYearAndYieldGrids, IFileSyncTopicBase gkFieldTopic)
    {
        AutoGenerateYPPResult summary = new AutoGenerateYPPResult();

        if (autoGenerateYppSettings.DryRun) { return summary; }
        if (cropYearAndYieldGrids.Count <= 2) { return summary; }     // no need for multi-year yield map when there's less than 3 yields

        AutoGenerateMultiYearYieldMapLegend(autoGenerateYppSettings, cropPlanting);
        summary = summary + await AutoGenerateMultiYearYieldMap(autoGenerateYppSettings, cropPlanting, cropYearAndYieldGrids, gkFieldTopic).ConfigureAwait(false);

        // The chart runs after the map but does not read it; its values come from the planting
        // through the percentage calculator.
        AutoGenerateMultiYearYieldByZonePercentageChart(autoGenerateYppSettings, cropPlanting);

        return summary;
    }

    private void AutoGenerateMultiYearYieldMapLegend(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting)
    {
        ICropPlantingSummaryImage cpMapLegend = cropPlanting.YPPMultiYearYieldMapLegend();
        if (cpMapLegend.MapExists() && !autoGenerateYppSettings.OverwriteYPPCharts) { return; }

        using (DisposableTempFilesFolder tempFilesFolder = new())
        {
            string legendMapFilePath = Path.Combine(tempFilesFolder.FolderPath, "legend.png");

            _multiYearYieldMapLegendGenerator.GenerateLegend(legendMapFilePath);

            // A missing legend file leaves the existing legend image untouched.
            if (!File.Exists(legendMapFilePath)) { return; }

            cpMapLegend.SetFilePathAndSave(legendMapFilePath);
        }
    }
    private async Task<AutoGenerateYPPResult> AutoGenerateMultiYearYieldMap(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting, List<CropYearAndYieldGrid> cropYearAndYieldGrids, IFileSyncTopicBase gkFieldTopic)
    {
        AutoGenerateYPPResult summary = new AutoGenerateYPPResult();
        ICropPlantingSummaryImage cpMap = cropPlanting.YPPMultiYearYieldMap();
        // Returns an empty result without drawing when the map already exists and overwriting is
        // off.
        if (cpMap.MapExists() && !autoGenerateYppSettings.OverwriteYPPCharts) { return summary; }

        using (DisposableTempFilesFolder tempFilesFolder = new())
        {
            string multiYearYieldMapFilePath = Path.Combine(tempFilesFolder.FolderPath, "multiyearyieldmap.png");

            // Whatever the map generator reports is added to the result, even when it ends up
            // writing no PNG.
            summary = summary + _multiYearYieldMapGenerator.GenerateMap(autoGenerateYppSettings, multiYearYieldMapFilePath, cropYearAndYieldGrids, gkFieldTopic);

            if (!File.Exists(multiYearYieldMapFilePath)) { return summary; }

            cpMap.SetFilePathAndSave(multiYearYieldMapFilePath);
        }


        return summary;
    }

    private void AutoGenerateMultiYearYieldByZonePercentageChart(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting)
    {
        ICropPlantingSummaryImage cpChart = cropPlanting.YPPMultiYearYieldByZoneAvgChart();
        if (cpChart.MapExists() && !autoGenerateYppSettings.OverwriteYPPCharts) { return; }

        using (DisposableTempFilesFolder tempFilesFolder = new())
        {
            string chartFilePath = Path.Combine(tempFilesFolder.FolderPath, "MultiYearYieldByZonePercentageChart.png");

            // The calculator takes only the planting, so the chart does not depend on which grids
            // the caller passed in.
            var values = _multiYearYieldByZonePercentageCalculator.CalculateMultiYearYieldByZonePercentageForThePreviousFiveYears(cropPlanting);

            _multiYearYieldByZoneChartGenerator.DrawMultiYearYieldByZoneChart(values, chartFilePath);
            
            // If no PNG was written, the chart image on the planting is left unchanged.
            if (!File.Exists(chartFilePath)) { return; }

            cpChart.SetFilePathAndSave(chartFilePath);
        }
    }

}

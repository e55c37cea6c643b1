/*
 * Produces the multi-year stability images for a crop planting: a map legend, the stability map, a
 * stability-versus-yield-by-zone chart and a field-versus-farm stability-by-zone chart. Nothing is
 * made on a dry run or with fewer than three yield grids. Each image is drawn into a PNG in a
 * temporary folder and saved onto the matching summary image of the planting only if that file
 * then exists. An existing image is kept unless OverwriteYPPCharts is set. Only the map step adds
 * to the returned result, and both charts recompute the field's zone stats from the grids'
 * distinct crop years.
 */
using CropRecordsPCL.Models.CropPlanting.ZoneYields;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPAutoGenerators.MultiYearStability;
using CropRecordsPCL.SwatMaps;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.FieldVsFarmStabilityByZoneChart;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.StabilityVsYieldByZoneChart;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

[SRDISingleton]
public class YPPMultiYearStabilityAutoGenerator
{
    private readonly MultiYearStabilityLegendGenerator _multiYearStabilityLegendGenerator;
    private readonly StabilityVsYieldByZoneChartGenerator _stabilityVsYieldByZoneChartGenerator;
    private readonly FieldVsFarmStabilityByZoneChartGenerator _fieldVsFarmStabilityByZoneChartGenerator;
    private readonly MultiYearStabilityMapGenerator _multiYearStabilityMapGenerator;
    private readonly MultiYearStabilityStatsGenerator _multiYearStabilityStatsGenerator;
    private readonly FarmMultiYearStabilityCalculator _farmMultiYearStabilityCalculator;

    public YPPMultiYearStabilityAutoGenerator(MultiYearStabilityLegendGenerator multiYearStabilityLegendGenerator,
        StabilityVsYieldByZoneChartGenerator stabilityVsYieldByZoneChartGenerator,
        FieldVsFarmStabilityByZoneChartGenerator fieldVsFarmStabilityByZoneChartGenerator,
        MultiYearStabilityMapGenerator multiYearStabilityMapGenerator, MultiYearStabilityStatsGenerator multiYearStabilityStatsGenerator, FarmMultiYearStabilityCalculator farmMultiYearStabilityCalculator)
    {
        _multiYearStabilityLegendGenerator = multiYearStabilityLegendGenerator;
        _stabilityVsYieldByZoneChartGenerator = stabilityVsYieldByZoneChartGenerator;
        _fieldVsFarmStabilityByZoneChartGenerator = fieldVsFarmStabilityByZoneChartGenerator;
        _multiYearStabilityMapGenerator = multiYearStabilityMapGenerator;
        _multiYearStabilityStatsGenerator = multiYearStabilityStatsGenerator;
        _farmMultiYearStabilityCalculator = farmMultiYearStabilityCalculator;
    }

    /// <summary>
    /// Returns an empty result when skipped. With three or more grids, the legend, map and two
    /// charts are each attempted in that order, and each step decides on its own whether to skip an
    /// existing image.
    /// </summary>
    public async Task<AutoGenerateYPPResult> GenerateMultiYearStabilityMapAndLegend(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting, List<CropYearAndYieldGrid> cropYearAndYieldGrids, IFileSyncTopicBase gkFieldTopic)
    {
        AutoGenerateYPPResult summary = new AutoGenerateYPPResult();

        if (autoGenerateYppSettings.DryRun) { return summary; }
        if (cropYearAndYieldGrids.Count <= 2) { return summary; }     // no need for stability map when there's less than 3 yields

        AutoGenerateMultiYearStabilityMapLegend(autoGenerateYppSettings, cropPlanting);
        summary += await AutoGenerateMultiYearStabilityMap(autoGenerateYppSettings, cropPlanting, cropYearAndYieldGrids, gkFieldTopic).ConfigureAwait(false);

        AutoGenerateStabilityVsYieldByZoneChart(autoGenerateYppSettings, cropPlanting, cropYearAndYieldGrids);
        AutoGenerateFieldVsFarmStabilityByZoneChart(autoGenerateYppSettings, cropPlanting, cropYearAndYieldGrids);

        
        return summary;
    }

    private void AutoGenerateMultiYearStabilityMapLegend(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting)
    {
        ICropPlantingSummaryImage cpMapLegend = cropPlanting.YPPMultiYearStabilityMapLegend();
        // An image that already exists is left alone unless overwriting is allowed, so a rerun
        // without OverwriteYPPCharts only fills in missing images.
        if (cpMapLegend.MapExists() && !autoGenerateYppSettings.OverwriteYPPCharts) { return; }

        using (DisposableTempFilesFolder tempFilesFolder = new())
        {
            // The PNG lives in the temporary folder, so it is saved onto the planting inside the
            // using block, before the folder is disposed.
            string legendMapFilePath = Path.Combine(tempFilesFolder.FolderPath, "legend.png");

            _multiYearStabilityLegendGenerator.GenerateLegend(legendMapFilePath);

            // The generator's only output is the file, so a missing file means there is nothing to
            // save and the legend image stays as it was.
            if (!File.Exists(legendMapFilePath)) { return; }

            cpMapLegend.SetFilePathAndSave(legendMapFilePath);
        }
    }

    private async Task<AutoGenerateYPPResult> AutoGenerateMultiYearStabilityMap(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting, List<CropYearAndYieldGrid> cropYearAndYieldGrids, IFileSyncTopicBase gkFieldTopic)
    {
        AutoGenerateYPPResult summary = new AutoGenerateYPPResult();

        ICropPlantingSummaryImage cpMap = cropPlanting.YPPMultiYearStabilityMap();
        if (cpMap.MapExists() && !autoGenerateYppSettings.OverwriteYPPCharts) { return summary; }

        using (DisposableTempFilesFolder tempFilesFolder = new())
        {
            string stabilityMapFilePath = Path.Combine(tempFilesFolder.FolderPath, "MultiYearStabilityMap.png");

            // The map generator's result is added to this step's result, which the caller adds to
            // its own; the result is returned even if no PNG appears.
            summary = summary + _multiYearStabilityMapGenerator.GenerateMap(autoGenerateYppSettings, stabilityMapFilePath, cropYearAndYieldGrids, gkFieldTopic);

            if (!File.Exists(stabilityMapFilePath)) { return summary; }

            cpMap.SetFilePathAndSave(stabilityMapFilePath);
        }


        return summary;
    }

    private void AutoGenerateStabilityVsYieldByZoneChart(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting, List<CropYearAndYieldGrid> cropYearAndYieldGrids)
    {
        ICropPlantingSummaryImage cpChart = cropPlanting.YPPMultiYearStabilityVsYieldByZoneChart();
        if (cpChart.MapExists() && !autoGenerateYppSettings.OverwriteYPPCharts) { return; }

        using (DisposableTempFilesFolder tempFilesFolder = new())
        {
            string chartFilePath = Path.Combine(tempFilesFolder.FolderPath, "StabilityVsYieldByZone.png");

            // Stats are worked out per distinct crop year of the grids: grids for years A, A and B
            // ask for years A and B only.
            IEnumerable<int> cropYears = cropYearAndYieldGrids.Select(t => t.CropYear).Distinct();
            // CalculateSummary condenses the per-year zone stats read from the field into ten-zone
            // sets; a null summary means no chart is drawn.
            MultiYearStabilityStatsSummary? multiYearStabilityStatsSummary = MultiYearStabilityStatsSummaryCalculator.CalculateSummary(_multiYearStabilityStatsGenerator.CalculateMultiYearStabilityStatsForField(cropYears, cropPlanting.IField));
            if (multiYearStabilityStatsSummary == null) { return; }
            // The percent-of-field-average set and the stability set are copied to lists and
            // passed to DrawChart in that order, with the units "bu".
            List<double> tenZoneYieldPercentsOfFieldAverageList = multiYearStabilityStatsSummary.TenZoneYieldPercentOfFieldAverageSet.ToList();
            List<double> tenZoneYieldStdDevsList = multiYearStabilityStatsSummary.TenZoneStabilitySet.ToList();
            string yieldStringUnits = "bu";

            _stabilityVsYieldByZoneChartGenerator.DrawChart(tenZoneYieldPercentsOfFieldAverageList, tenZoneYieldStdDevsList, yieldStringUnits, chartFilePath);

            if (File.Exists(chartFilePath))
            {
                cpChart.SetFilePathAndSave(chartFilePath);
            }
        }
    }
    private void AutoGenerateFieldVsFarmStabilityByZoneChart(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting, List<CropYearAndYieldGrid> cropYearAndYieldGrids)
    {
        ICropPlantingSummaryImage cpChart = cropPlanting.YPPFieldVsFarmStabilityByZoneChart();
        if (cpChart.MapExists() && !autoGenerateYppSettings.OverwriteYPPCharts) { return; }

        using (DisposableTempFilesFolder tempFilesFolder = new())
        {
            string chartFilePath = Path.Combine(tempFilesFolder.FolderPath, "FieldVsFarmStabilityByZone.png");

            IEnumerable<int> cropYears = cropYearAndYieldGrids.Select(t => t.CropYear).Distinct();

            // The same stats used for the stability-versus-yield chart are recomputed here rather
            // than shared between the two chart steps.
            MultiYearStabilityStatsSummary? multiYearStabilityStatsSummary = MultiYearStabilityStatsSummaryCalculator.CalculateSummary(_multiYearStabilityStatsGenerator.CalculateMultiYearStabilityStatsForField(cropYears, cropPlanting.IField));
            if (multiYearStabilityStatsSummary == null) { return; }

            var fieldYieldStdDevList = multiYearStabilityStatsSummary.TenZoneStabilitySet.ToList();
            // The farm's stability set is requested for the planting's farm over the same crop
            // years as the field's, so the two lists are built from matching years.
            var farmYieldStdDevList = _farmMultiYearStabilityCalculator.GetMultYearYieldStabilitySetForFarm(cropPlanting.IFarm, cropYears).ToList();
            string yieldStringUnits = "bu";

            _fieldVsFarmStabilityByZoneChartGenerator.DrawChart(fieldYieldStdDevList, farmYieldStdDevList, yieldStringUnits, chartFilePath);

            if (File.Exists(chartFilePath))
            {
                cpChart.SetFilePathAndSave(chartFilePath);
            }
        }
    }

}

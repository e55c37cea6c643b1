/*
 * Checks which chart data the farm summary generators refuse to draw; DrawChart's result tells
 * whether a chart was drawn to the PNG path. Dispose deletes that file after each test.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetByMetricChart;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.AverageYieldByFieldChart;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.BoxPlotZoneChart;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.BubbleChart;

namespace JalmeDor.Tests.Core;

/// <summary>
/// The farm summary charts as the YPP auto generators draw them to a PNG file.
/// </summary>
public class YppChartTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own GUID-named file and no
    /// two tests share one.
    /// </summary>
    readonly string path = Path.Combine(Path.GetTempPath(), "jalmedor-chart-" + Guid.NewGuid().ToString("N") + ".png");

    public void Dispose() => File.Delete(path);

    [Fact]
    public void AZoneWithNoValues_IsSkipped_AndAllZeroDataDrawsNoChart()
    {
        // Zone 2 has no values and is skipped, but zone 1's two values still make a chart, so this
        // call returns true.
        var boxPlot = new BoxPlotZoneChartData("Yield", "", "Zone", "bu/ac", new Dictionary<string, List<double>> { ["1"] = new() { 40, 55 }, ["2"] = new() });
        Assert.True(new BoxPlotZoneChartGenerator().DrawChart(path, boxPlot));
        // A chart whose only zone holds all-zero values is not drawn. The bubble,
        // actual-versus-target and by-field charts below likewise return false when every value is
        // zero.
        Assert.False(new BoxPlotZoneChartGenerator().DrawChart(path, new BoxPlotZoneChartData("Salinity", "", "Zone", "EC", new Dictionary<string, List<double>> { ["1"] = new() { 0, 0 } })));

        Assert.False(new PackedBubbleChartGenerator().DrawChart(path, new PackedBubbleChartData(new() { new BubbleItem("Wheat", 0) }, "Acres")));
        var metric = new ActualVsTargetByMetricChartData(new[] { new ActualVsTargetByMetricItem("Wheat", 0, 0) }, "Yield", "", "Actual", "Target", "bu/ac", "");
        Assert.False(new ActualVsTargetByMetricChartGenerator().DrawChart(path, metric));
        var byField = new AverageYieldByFieldChartData(new Dictionary<string, List<AverageYieldByFieldItem>> { ["Wheat"] = new() { new("North", 0) } }, "Yield", "", "bu/ac", "");
        Assert.False(new AverageYieldByFieldChartGenerator().DrawChart(path, byField));
    }
}

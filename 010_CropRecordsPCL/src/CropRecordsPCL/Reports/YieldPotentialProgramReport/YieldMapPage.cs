/*
 * Holds the yield map page's paths and headings. These are a yield map with its legend and farm
 * average chart, and a target yield map with its legend and actual versus target chart.
 */
namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class YieldMapPage : BaseMapPage
{
    public string YieldMapLegendPath { get; set; } = "";
    public string YieldMapPath { get; set; } = "";
    public string YieldMapHeading { get; set; } = "ymh1";
    public string YieldVsFarmAverageByZoneChartPath { get; set; } = "";

    public string TargetYieldLegendPath { get; set; } = "";
    public string TargetYieldMapPath { get; set; } = "";
    public string TargetYieldHeading { get; set; } = "";
    public string ActualvsTargetYieldByZoneChartPath { get; set; } = "";
}

/*
 * Holds three chart paths: the weather station summary, the root activity summary and the root
 * activity date chart.
 */
namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class WeatherAndRootActivityPage : BaseMapPage
{
    public string WeatherStationSummaryChartPath { get; set; } = "";
    public string RootActivitySummaryChartPath { get; set; } = "";
    public string RootActivitySummaryDateChartPath { get; set; } = "";
}

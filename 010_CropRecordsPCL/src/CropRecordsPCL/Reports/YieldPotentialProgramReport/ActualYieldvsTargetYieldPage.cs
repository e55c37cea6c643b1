/*
 * Holds the image paths and headings for the actual versus target yield page.
 * ActualYieldvsTargetYieldPage_Loader fills it in a single Load call, and ShowPage comes from
 * BaseMapPage.
 */
namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class ActualYieldvsTargetYieldPage : BaseMapPage
{
    public string ActualYieldLegendPath { get; set; } = "";

    public string ActualYieldMapPath { get; set; } = "";
    /// <summary>
    /// Load replaces this placeholder every time it runs.
    /// </summary>
    public string ActualYieldHeading { get; set; } = "ayh1";


    public string TargetYieldLegendPath { get; set; } = "";
    public string TargetYieldMapPath { get; set; } = "";
    public string TargetYieldHeading { get; set; } = "";
    public string ActualvsTargetYieldByZoneChartPath { get; set; } = "";

    public string TargetYieldAchievedMapLegendPath { get; set; } = "";
    public string TargetYieldAchievedMapPath { get; set; } = "";
    public string PercentOfTargetYieldAchievedByAcresChartPath { get; set; } = "";
}

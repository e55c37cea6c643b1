namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart;

/// <summary>
/// One series in the percent-of-average chart: a legend label plus one percent value per zone.
/// </summary>
public class YieldPercentageOfAverageByZoneChartYear
{
    /// <summary>
    /// This is years and crops added together. Used for the legend.
    /// </summary>
    public string YearAndCrop { get; set; } = "";
    /// <summary>
    /// Values are percents of average, indexed by zone.
    /// </summary>
    public List<double> YieldPercentOfAverageByZone { get; set; } = [];
};

/*
 * Holds the title, the description and the table rows for the zone distribution heatmap. It also
 * supplies the value range that drives the heatmap colors.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldDistributionByZoneChart;

public class YieldDistributionByZoneChartData
{
    public string Title { get; set; } = "";
    public string SubTitle { get; set; } = "";
    public string DescriptionParagraph { get; set; } = "";
    public List<YieldDistributionByZoneRow> Rows { get; set; } = [];

    public bool IsValid() => Rows.Count > 0;

    public double GetMinValue()
    {
        // Values of zero or below are treated as missing and left out. If no positive value
        // remains, the result is 0.
        var allValues = Rows
            .SelectMany(r => r.ZoneValues)
            .Where(v => v > 0)
            .ToList();

        return allValues.Count > 0 ? allValues.Min() : 0;
    }

    public double GetMaxValue()
    {
        var allValues = Rows
            .SelectMany(r => r.ZoneValues)
            .Where(v => v > 0)
            .ToList();

        return allValues.Count > 0 ? allValues.Max() : 0;
    }
}

/*
 * Carries the titles and the per-variety zone averages for the yield-by-variety chart. IsValid
 * decides whether the generator draws anything at all.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldByVarietyZoneChart;

public class YieldByVarietyZoneChartData
{
    public IReadOnlyDictionary<string, List<YieldByVarietyItem>> Data { get; set; }
    public string Title { get; set; }
    public string SubTitle { get; set; }
    public string XAxisTitle { get; set; }
    public string YAxisTitle { get; set; }


    public YieldByVarietyZoneChartData(string title, string subTitle, string xAxisTitle, string yAxisTitle, IReadOnlyDictionary<string, List<YieldByVarietyItem>> data)
    {
        Title = title;
        SubTitle = subTitle;
        XAxisTitle = xAxisTitle;
        YAxisTitle = yAxisTitle;

        Data = data;
    }

    public bool IsValid()
    {
        // Requires at least one variety, and each variety's list must have exactly 10 items. Only
        // the count is checked, so duplicate or out-of-range zone numbers still pass.
        return Data != null && Data.Count > 0 && Data.All((key) => (key.Value.Count == 10));
    }
}

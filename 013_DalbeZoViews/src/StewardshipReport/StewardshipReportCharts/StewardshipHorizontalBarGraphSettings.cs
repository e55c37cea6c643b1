using SkiaSharp;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportCharts;

/// <summary>
/// Configuration for the horizontal graph.
/// </summary>
public class StewardshipHorizontalBarGraphSettings
{
    /// <summary>
    /// Gets or sets the input data. The key is the label, the value is a list of value, color pairs.
    /// Example: "Bar1", { (3, Red), (6, Blue) }
    /// </summary>
    public Dictionary<string, List<(float value, SKColor color)>> BarData { get; set; }

    /// <summary>
    /// Gets or sets the bar height.
    /// </summary>
    public float BarHeight { get; set; } = 60;

    /// <summary>
    /// Gets or sets the top margin.
    /// </summary>
    public float TopMargin { get; set; } = 10;

    /// <summary>
    /// Gets or sets the bottom margin.
    /// </summary>
    public float BottomMargin { get; set; } = 10;

    /// <summary>
    /// Gets or sets the left margin.
    /// </summary>
    public float LeftMargin { get; set; } = 10;

    /// <summary>
    /// Gets or sets the right margin.
    /// </summary>
    public float RightMargin { get; set; } = 10;

    /// <summary>
    /// Gets or sets the bar spacing.
    /// </summary>
    public float BarSpacing { get; set; } = 30;

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    public string Title { get; set; } = string.Empty;
}

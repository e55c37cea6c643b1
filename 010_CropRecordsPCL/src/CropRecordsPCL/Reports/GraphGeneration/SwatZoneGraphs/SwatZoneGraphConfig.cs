/*
 * Carries the inputs SwatZoneGraph and ElnoRexGraph read in their constructors: output size, zone
 * values and their unit, per-zone CV fractions, how the maximum is picked, and the text labels.
 */
namespace CropRecordsPCL.Reports.GraphGeneration.SwatZoneGraphs;

public class SwatZoneGraphConfig
{
    public long Width { get; set; }
    public long Height { get; set; }
    public List<double> ZoneValues { get; set; } = new();
    public string ZoneValuesUnit { get; set; } = "";
    /// <summary>
    /// Read by position alongside ZoneValues and applied as value * (1 + CV), so 0.2 means 20%
    /// above the value.
    /// </summary>
    public List<double> ZoneCVValues { get; set; } = new();
    public bool UseManualMaxValue { get; set; }
    /// <summary>
    /// Takes precedence over UseManualMaxValue when both are true; if neither is set, the largest
    /// zone value becomes the maximum.
    /// </summary>
    public bool UseAutoMaxValue { get; set; }
    public double ManualMaxValue { get; set; }
    public string HeaderText { get; set; } = "";
    public string VerticalAxisLabel { get; set; } = "";
    public string HorizontalAxisLabel { get; set; } = "";
}

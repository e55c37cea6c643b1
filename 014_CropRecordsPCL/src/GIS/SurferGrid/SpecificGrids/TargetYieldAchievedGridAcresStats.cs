/*
 * Sorts pixel values into nine fixed bins: below 30, then 20-wide steps up to 170, then 170 and
 * above. Each bin counts its pixels, and the calculator later fills in each bin's acres.
 */
namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public class TargetYieldAchievedGridAcresStats
{
    /// <summary>
    /// Order matters, because AddPixel reaches the top bin by index 8.
    /// </summary>
    public List<TargetYieldAchievedGridAcresStatsRange> Ranges { get; set; } = new List<TargetYieldAchievedGridAcresStatsRange>();

    // Total Area of the field Including all bars.
    public double TotalFieldAcres { get; set; }

    /// <summary>
    /// Field acres not covered by any binned pixel; the calculator sets this and floors it at 0.
    /// </summary>
    public double AcresWithNoYieldData { get; set; }

    public TargetYieldAchievedGridAcresStats()
    {
        this.Ranges.Add(new TargetYieldAchievedGridAcresStatsRange(double.MinValue, 30));
        this.Ranges.Add(new TargetYieldAchievedGridAcresStatsRange(30, 50));
        this.Ranges.Add(new TargetYieldAchievedGridAcresStatsRange(50, 70));
        this.Ranges.Add(new TargetYieldAchievedGridAcresStatsRange(70, 90));
        this.Ranges.Add(new TargetYieldAchievedGridAcresStatsRange(90, 110));
        this.Ranges.Add(new TargetYieldAchievedGridAcresStatsRange(110, 130));
        this.Ranges.Add(new TargetYieldAchievedGridAcresStatsRange(130, 150));
        this.Ranges.Add(new TargetYieldAchievedGridAcresStatsRange(150, 170));
        this.Ranges.Add(new TargetYieldAchievedGridAcresStatsRange(170, double.MaxValue));
    }

    public void AddPixel(double pixelValue)
    {
        // Bins are half-open, with min inclusive and max exclusive, so 50 falls in 50-70. Infinity
        // of either sign and double.MaxValue match no bin and are forced into the last bin below.
        TargetYieldAchievedGridAcresStatsRange range = this.Ranges.FirstOrDefault(t => pixelValue >= t.MinValue && pixelValue < t.MaxValue);

        if (double.IsInfinity(pixelValue))
        {
            range = this.Ranges[8];
        }
        if (pixelValue == double.MaxValue)
        {
            range = this.Ranges[8];
        }

        // This could be in the event that the value is not a number.
        if (range == null)
        {
            System.Diagnostics.Debugger.Break();
        }

        range.NumberOfPixels++;
    }
}

public class TargetYieldAchievedGridAcresStatsRange
{
    public double MinValue { get; set; }
    public double MaxValue { get; set; }
    public long NumberOfPixels { get; set; }
    public double Acres { get; set; }

    public TargetYieldAchievedGridAcresStatsRange(double minValue, double maxValue)
    {
        this.MinValue = minValue;
        this.MaxValue = maxValue;
    }

}

/*
 * A minimum and maximum pair that starts inverted, describing an empty interval until both are
 * set.
 */
namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    public class ThemeRangeBucketLimits
    {
        public double MinimumValue { get; set; } = double.MaxValue;
        public double MaximumValue { get; set; } = double.MinValue;
    }
}

/*
 * Runs the bucket limits calculator for a thematic range type, either over a grid's non-null
 * values or over a fixed colour range. The limits are written into the given ranges in place. A
 * null calculator, as for Manual, leaves the ranges untouched.
 */
using System.Linq;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges.BucketLimitsCalculators;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    public static class GridThematicRangesCalculateBucketLimits
    {
        /// <summary>
        /// The legend's colour map mode decides the source: grid data, or the ColorMapRange from
        /// legend settings. Returns false only when grid data is chosen but every value is null, in
        /// which case no calculator runs; otherwise returns true.
        /// </summary>
        public static bool CalculateBucketLimitsForThematicRangeType(this GridThematicRange gridThematicRange,
            ThematicRangeType thematicRangeType, Grid grid, bool clampMinToZero)
        {
            if (grid.LegendSettings.ColorMapMode == GridColorMapMode.UseGridData)
            {
                double[] wg = grid.Points.Where(t => !GridNullValues.IsNullValueForThisGrid(grid, t.Value)).Select(s => s.Value).ToArray();
                if (wg.Length == 0) return false;
                var rdc = new GridDataSorted(ref wg);
                CalculateBucketLimits(gridThematicRange, thematicRangeType, rdc, clampMinToZero);
            }
            else
                CalculateBucketLimits(gridThematicRange, thematicRangeType, grid.LegendSettings.ColorMapRange, clampMinToZero);

            return true;
        }

        public static void CalculateBucketLimits(this GridThematicRange gridThematicRange,
            ThematicRangeType thematicRangeType, GridDataSorted gridDataSorted, bool clampMinToZero = false)
        {
            var bucketLimitsCalculator =
                BucketLimitsCalculatorFactory.GetBucketLimitsCalculator(thematicRangeType, clampMinToZero);
            if (bucketLimitsCalculator == null) return;

            bucketLimitsCalculator.CalculateLimits(gridThematicRange, gridDataSorted);
        }

        /// <summary>
        /// Returns the same instance it was given, so calls can be chained.
        /// </summary>
        public static GridThematicRange CalculateBucketLimits(this GridThematicRange gridThematicRange,
            ThematicRangeType thematicRangeType, GridColorRange gridColorRange, bool clampMinToZero = false)
        {
            var bucketLimitsCalculator =
                BucketLimitsCalculatorFactory.GetBucketLimitsCalculator(thematicRangeType, clampMinToZero);
            if (bucketLimitsCalculator == null) return gridThematicRange;

            bucketLimitsCalculator.CalculateLimits(gridThematicRange, gridColorRange);
            return gridThematicRange;
        }
    }
}

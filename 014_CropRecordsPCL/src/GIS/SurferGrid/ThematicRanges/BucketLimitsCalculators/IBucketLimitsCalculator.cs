/*
 * Declares a service that works out the limits of a GridThematicRange, either from sorted grid
 * data or from a GridColorRange. Both overloads return void.
 */
namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges.BucketLimitsCalculators
{
    public interface IBucketLimitsCalculator
    {
        void CalculateLimits(GridThematicRange gridThematicRange, GridDataSorted gridDataSorted);
        void CalculateLimits(GridThematicRange gridThematicRange, GridColorRange gridColorRange);
    }
}

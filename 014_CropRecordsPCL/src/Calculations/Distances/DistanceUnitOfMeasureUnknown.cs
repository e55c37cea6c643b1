/*
 * Marks an unrecognized unit and is the default for Distance and the factory fallback; conversions
 * from it give zero and conversions to it give null.
 */
namespace CropRecordsPCL.Calculations.Distances
{
    public class DistanceUnitOfMeasureUnknown : DistanceUnitOfMeasure
    {
        public DistanceUnitOfMeasureUnknown()
        {
            DistanceUnitOfMeasureName = "Unknown";
            DistanceUnitOfMeasureAbbreviation = "?";
        }
    }
}

/*
 * Defines the inch unit, which the factory never produces; it is only created by direct
 * construction.
 */
namespace CropRecordsPCL.Calculations.Distances
{
    public class DistanceUnitOfMeasureInches : DistanceUnitOfMeasure
    {
        public DistanceUnitOfMeasureInches()
        {
            DistanceUnitOfMeasureName = "Inches";
            DistanceUnitOfMeasureAbbreviation = "in";
        }
    }
}

/*
 * Defines the foot unit; Distance matches it by runtime type when converting or adding.
 */
namespace CropRecordsPCL.Calculations.Distances
{
    public class DistanceUnitOfMeasureFeet : DistanceUnitOfMeasure
    {
        public DistanceUnitOfMeasureFeet()
        {
            DistanceUnitOfMeasureName = "Feet";
            DistanceUnitOfMeasureAbbreviation = "ft";
        }
    }
}

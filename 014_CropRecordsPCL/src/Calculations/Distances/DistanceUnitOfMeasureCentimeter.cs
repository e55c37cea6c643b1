/*
 * Defines the centimeter unit; Distance recognizes it by this class type, not by its name strings.
 */
namespace CropRecordsPCL.Calculations.Distances
{
    public class DistanceUnitOfMeasureCentimeter : DistanceUnitOfMeasure
    {
        public DistanceUnitOfMeasureCentimeter()
        {
            DistanceUnitOfMeasureName = "Centimeters";
            DistanceUnitOfMeasureAbbreviation = "cm";
        }
    }
}

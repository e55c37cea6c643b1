/*
 * Defines the meter unit; Distance identifies it through type checks rather than these name
 * strings.
 */
namespace CropRecordsPCL.Calculations.Distances
{
    public class DistanceUnitOfMeasureMeter : DistanceUnitOfMeasure
    {
        public DistanceUnitOfMeasureMeter()
        {
            DistanceUnitOfMeasureName = "Meter";
            DistanceUnitOfMeasureAbbreviation = "m";
        }
    }
}

/*
 * Defines the millimeter unit, one of the five types every conversion helper handles.
 */
namespace CropRecordsPCL.Calculations.Distances
{
    public class DistanceUnitOfMeasureMillimeter : DistanceUnitOfMeasure
    {
        public DistanceUnitOfMeasureMillimeter()
        {
            DistanceUnitOfMeasureName = "Millimeters";
            DistanceUnitOfMeasureAbbreviation = "mm";
        }
    }
}

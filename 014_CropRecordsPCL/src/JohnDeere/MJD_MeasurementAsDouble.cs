/*
 * Extends MJD_AbstractMeasurement with a single double-typed ValueAsDouble property.
 */
namespace CropRecordsPCL.JohnDeere
{
    public class MJD_MeasurementAsDouble : MJD_AbstractMeasurement
    {
        public double ValueAsDouble { get; set; }
    }
}

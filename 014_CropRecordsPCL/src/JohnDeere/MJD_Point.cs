/*
 * Holds latitude and longitude as doubles plus an altitude stored as an MJD_AbstractMeasurement.
 */
namespace CropRecordsPCL.JohnDeere
{
    public class MJD_Point
    {
        public double Lat { get; set; }
        public double Lon { get; set; }
        public MJD_AbstractMeasurement Altitude { get; set; }
    }
}

/*
 * Holds one rainfall value with its record date and sequence number.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public class RainfallRecord
    {
        public DateTime RecordDate { get; set; }
        public double RainfallValue { get; set; }
        public int SequenceNumber { get; set; }
    }
}

/*
 * Device entry with a serial, a message count and a retrieval time held as a long.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTDeviceDTO
    {
        public string Serial { get; set; }
        public long MessageCount { get; set; }
        public long LastRetrievedTicks { get; set; }
    }
}

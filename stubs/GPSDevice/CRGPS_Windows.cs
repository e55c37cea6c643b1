// Stand-in for the machine's GPS receiver (a device; not rebuilt). The observation editors ask it for
// a fix and keep their stored location when none comes back; this machine has no receiver, so
// there is never a fix.
using CropRecordsClientDB;

namespace DalbeZo.GPS
{
    public static class CRGPS_Windows
    {
        /// <summary>
        /// The current position saved as a GPSLocation row of the database, or null when the
        /// machine gives no fix.
        /// </summary>
        public static GPSLocation getGPSLocation(DBInfo dbInfo)
        {
            return null;
        }
    }
}

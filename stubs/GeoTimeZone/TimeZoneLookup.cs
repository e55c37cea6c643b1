// Stand-in for the GeoTimeZone package (not served here), which maps a latitude/longitude to
// its IANA time zone from a boundary map. This plain stand-in has no map: it answers the
// fixed-offset zone of the longitude's 15-degree band (IANA "Etc/GMT+n", whose sign is reversed).
namespace GeoTimeZone
{
    public static class TimeZoneLookup
    {
        public static TimeZoneResult GetTimeZone(double latitude, double longitude)
        {
            int offsetHours = (int)Math.Round(longitude / 15.0);
            string id = offsetHours == 0 ? "Etc/GMT" : "Etc/GMT" + (offsetHours > 0 ? "-" : "+") + Math.Abs(offsetHours);
            return new TimeZoneResult(id);
        }
    }

    public class TimeZoneResult
    {
        public TimeZoneResult(string result)
        {
            Result = result;
        }

        public string Result { get; }
    }
}

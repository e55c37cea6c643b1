using CropRecordsPCL.Helper;
using CoordinateSharp;

namespace CropRecordsPCL.GIS.Sunrise;

public class Sunrise_Manager
{

    /// <summary>
    /// Searches only the solstice day in the current year: June 21 in the northern hemisphere,
    /// December 21 otherwise. Latitude 0 uses December. Returns DateTime.MaxValue if there is no
    /// sunrise, as in polar day or night.
    /// </summary>
    public static DateTime CalculateEarliestPossibleSunriseForCurrentYear(double Lat, double Lon)
    {
        int year = DateTime.Now.Year;

        // Calculate the earliest possible sunrise for the current year.
        DateTime startDate = DateTime.MaxValue;
        DateTime endDate = DateTime.MaxValue;
        if (Lat > 0) //Looking in June
        { 
             startDate = new DateTime(year, 6, 21, 0, 0, 0, DateTimeKind.Utc);
             endDate = new DateTime(year, 6, 22, 0, 0, 0, DateTimeKind.Utc);
        }
        else
        {
             startDate = new DateTime(year, 12, 21, 0, 0, 0, DateTimeKind.Utc);
             endDate = new DateTime(year, 12, 22, 0, 0, 0, DateTimeKind.Utc);
        }

        // Do it in UTC.  Then, after we find the correct 'day', we'll convert to local time.
        double maxTimeSpan = double.MaxValue;
        DateTime bestCandidateForTime = DateTime.MaxValue;
        Coordinate coord = new Coordinate(Lat, Lon);
        for (DateTime date = startDate; date < endDate; date = date.AddDays(1))
        {
            // The day start has an unspecified kind, so the local sunrise is measured against
            // local midnight of the UTC date.
            DateTime day = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);

            coord.GeoDate = date;
            if (coord.CelestialInfo.SunRise == null)
            {
                continue;
            }

            // Convert to local time...
            DateTime sunriseUTC = Convert.ToDateTime(coord.CelestialInfo.SunRise);
            DateTime sunriseLocal = TimeZone_Helper.GetLocalTime(sunriseUTC, Lat, Lon);
            // Make sure we're on the correct 'day' before we calculate the earliest time.

            TimeSpan timeSinceStartOfDay = sunriseLocal - day;
            if (timeSinceStartOfDay.TotalSeconds < maxTimeSpan)
            {
                maxTimeSpan = timeSinceStartOfDay.TotalSeconds;
                bestCandidateForTime = sunriseLocal;
            }
        }

        return bestCandidateForTime;
    }

}

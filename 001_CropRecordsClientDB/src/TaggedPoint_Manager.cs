/*
 * Picks a fixed default coordinate pair from a country name and, for Canada only, a time zone
 * string, falling back to the initial pair when nothing matches.
 */
using System;

namespace CropRecordsClientDB
{
    public static class TaggedPoint_Manager
    {
        /// <summary>
        /// The matching is exact and case-sensitive. A null or unknown country returns the initial
        /// pair, and so does "Canada" with an unmatched time zone, because the Canada pair equals
        /// the initial one.
        /// </summary>
        public static Tuple<double, double> GetDefaultLatLng(string country, string timeZone)
        {
            Tuple<double, double> tuple = new Tuple<double, double>(52.416441, -104.494074); //set up default coordinates
            if (country == "Canada")
            {
                tuple = new Tuple<double, double>(52.416441, -104.494074);

                // Time zones are matched against Windows names (some with a display suffix) and
                // IANA names. For example, ("Canada", "America/Winnipeg") returns (49.642182,
                // -98.589181).
                if (timeZone == "Pacific Standard Time" || timeZone == "America/Vancouver")
                {
                    tuple = new Tuple<double, double>(50.510274, -119.200562);
                }
                else if (timeZone == "America/Edmonton" || timeZone == "Mountain Standard Time((UTC-07:00) Mountain Time (US & Canada))")
                {
                    tuple = new Tuple<double, double>(51.674912, -113.595401);
                }
                else if (timeZone == "Canada Central Standard Time" || timeZone == "Canada Central Standard Time((UTC-06:00) Saskatchewan)" || timeZone == "America/Regina" || timeZone == "Saskatchewan")
                {
                    tuple = new Tuple<double, double>(51.364192, -105.541317);
                }
                else if (timeZone == "America/Winnipeg")
                {
                    tuple = new Tuple<double, double>(49.642182, -98.589181);
                }
                else if (timeZone == "America/Toronto" || timeZone == "Central Standard Time")
                {
                    tuple = new Tuple<double, double>(43.363888, -80.153081);
                }
            }
            else if (country == "USA")
            {
                // Countries other than Canada ignore timeZone and get a single pair each.
                tuple = new Tuple<double, double>(40.687103, -101.043491);
            }
            else if (country == "Australia")
            {
                tuple = new Tuple<double, double>(-27.604056, 134.119119);
            }
            else if (country == "South Africa")
            {
                tuple = new Tuple<double, double>(-33.957965, 18.413523);
            }
            else if (country == "New Zealand")
            {
                tuple = new Tuple<double, double>(-42.299225, 173.285438);
            }
            else if (country == "Brazil")
            {
                tuple = new Tuple<double, double>(-23.54966, -46.633611);
            }

            return tuple;

        }


    }
}

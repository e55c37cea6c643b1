using System;
using System.Collections.Generic;
using System.Linq;

namespace DalbeZo.Views.UserView
{
    /// <summary>
    /// A time zone in the new-user pickers: the system ID the server stores and the name shown.
    /// </summary>
    public class CRTimeZone
    {
        public string ID { get; set; }
        public string DisplayName { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    public static class TimeZones_Helper
    {
        /// <summary>
        /// The time zones of this machine, in the system's order.
        /// </summary>
        public static List<CRTimeZone> GetTimeZonesList()
        {
            return TimeZoneInfo.GetSystemTimeZones().Select(tz => new CRTimeZone { ID = tz.Id, DisplayName = tz.DisplayName }).ToList();
        }
    }
}

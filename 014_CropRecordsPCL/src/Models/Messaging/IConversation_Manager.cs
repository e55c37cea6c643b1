/*
 * Turns a conversation's last-change time into a short display label that is relative to the local
 * calendar day.
 */
using System;
using System.Globalization;

namespace CropRecordsPCL.Models.Messaging
{
    public static class IConversation_Manager
    {
        public static string DateChangedString(this IConversation conversation)
        {
            String result = "";

            // DateChangedTicks is read as UTC ticks and converted to local time for every
            // comparison and format below.
            var act = new DateTime(conversation.DateChangedTicks, DateTimeKind.Utc).ToLocalTime();
            var now = DateTime.UtcNow.ToLocalTime();
            var todayStart = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, DateTimeKind.Local);
            var yesterdayStart = todayStart.AddDays(-1);

            // The comparisons are strict, so a change at exactly local midnight reads as
            // Yesterday; a time later than now also counts as Today.
            if (act > todayStart)
            {
                // The Today and Yesterday labels format the time with the invariant culture. The
                // two date formats below use the current culture, so their month names follow the
                // user's locale.
                result = "Today " + act.ToString("h:mm tt", CultureInfo.InvariantCulture);
            }
            else if (act > yesterdayStart)
            {
                result = "Yesterday " + act.ToString("h:mm tt", CultureInfo.InvariantCulture);
            }
            else if (now.Year == act.Year)
            {
                result = act.ToString("MMM d, h:mm tt");
            }
            else
            {
                result = act.ToString("MMM d, yyyy h:mm tt");
            }
            return result;
        }
    }
}

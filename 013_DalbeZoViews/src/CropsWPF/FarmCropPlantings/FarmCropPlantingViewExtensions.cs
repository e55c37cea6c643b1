/*
 * Converts dates to horizontal pixel positions on a timeline canvas that spans one year from a
 * start month, and supplies a small list helper for the planting views.
 */
using CropRecordsClientDB;
using System;
using System.Collections.ObjectModel;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    public static class FarmCropPlantingViewExtensions
    {
        /// <summary>
        /// Clamps date into the window, from startMonth to the day before its anniversary. It then
        /// scales the day offset by canvasWidth over 365 or 366 days, chosen by startMonth's year,
        /// and rounds.
        /// </summary>
        public static double GetStartPosition(DateOnly date, double canvasWidth, DateOnly startMonth)
        {
            var start = startMonth;
            var end = startMonth.AddYears(1).AddDays(-1);

            if (date < start)
                date = start;
            else if (date > end)
                date = end;

            int daysInYear = DateTime.IsLeapYear(start.Year) ? 366 : 365;
            return Math.Round((double)(date.DayNumber - start.DayNumber) / daysInYear * canvasWidth);
        }

        /// <summary>
        /// Width in pixels of a date range after clipping it to the window; a range lying wholly
        /// before or after the window returns 0. Example: with a start of 2023-01-01 and width 730,
        /// Mar 1 to Mar 31 gives 30/365*730 = 60.
        /// </summary>
        public static double GetHighlightWidth(DateOnly startDate, DateOnly endDate, double canvasWidth, DateOnly startMonth)
        {
            var start = startMonth;
            var end = startMonth.AddYears(1).AddDays(-1);

            if (startDate < start) startDate = start;
            if (endDate > end) endDate = end;

            if (startDate > endDate)
                return 0;

            int daysInYear = DateTime.IsLeapYear(start.Year) ? 366 : 365;
            return Math.Round((double)(endDate.DayNumber - startDate.DayNumber) / daysInYear * canvasWidth);
        }

        /// <summary>
        /// Returns a new collection on each call, so callers may change it freely.
        /// </summary>
        public static ObservableCollection<string> GetRowSpacingUnits()
        {
            return new ObservableCollection<string>()
                {
                    "in",
                    "cm",
                };
        }
        /// <summary>
        /// Both ends of the window are inclusive.
        /// </summary>
        public static bool IsTodayVisible(DateOnly today, DateOnly startMonth)
        {
            var start = startMonth;
            var end = startMonth.AddYears(1).AddDays(-1);
            if (today >= start && today <= end)
                return true;
            else
                return false;
        }

    }
}

/*
 * Formats single dates and lists of date ranges as short readable text. DateRangesToDateString
 * moves each range into farm-local time with IFarm_Manager.ToFarmLocalTime and cuts it to
 * midnight. It then folds the ranges one by one into a merged list with AddDateRange and renders
 * that list with the list overload of DateRangeString. AddDateRange widens DateRange objects that
 * are already in the list, so the merge step changes the objects the render step later reads. The
 * two-date DateRangeString overload is separate and leaves out year or month parts that both dates
 * share.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Helper
{
    public static class DateRangeHelper
    {
        /// <summary>
        /// Only year, month and day are compared, and time of day is ignored. Different years give
        /// "Jan 5, 2023 - Feb 2, 2024", the same year gives "Jan 5 - Feb 2, 2023", the same month
        /// gives "Jan 5 - 9, 2023", and the same day gives "Jan 5, 2023".
        /// </summary>
        public static string DateRangeString(DateTime startdatelocal, DateTime enddatelocal)
        { 
            string returnstring = "";
            int startyear = startdatelocal.Year;
            int startMonth = startdatelocal.Month;
            int startDay = startdatelocal.Day;
            int endyear = enddatelocal.Year;
            int endmonth = enddatelocal.Month;
            int endday = enddatelocal.Day;

            if (startyear != endyear)
            {
                returnstring = startdatelocal.ToString("MMM d, yyyy") + " - " + enddatelocal.ToString("MMM d, yyyy");
            }
            else
            {
                if (startMonth != endmonth)
                {
                    returnstring = startdatelocal.ToString("MMM d") + " - " + enddatelocal.ToString("MMM d") + startdatelocal.ToString(", yyyy");
                }
                else
                {
                    if (startDay != endday)
                    {
                        returnstring = startdatelocal.ToString("MMM d") + " - " + endday.ToString() + startdatelocal.ToString(", yyyy");
                    }
                    else
                    {
                        returnstring = startdatelocal.ToString("MMM d, yyyy");
                    }

                }
            }
            return returnstring;
        }

        /// <summary>
        /// Ranges are not sorted first, so each merged group appears in the output in the order its
        /// first member appeared in the input.
        /// </summary>
        public static string DateRangesToDateString(List<DateRange> DateRanges, IFarm farm)
        {
            List<DateRange> NonOverlappedDateRanges = new List<DateRange>();
            List<DateRange> LocalDateRanges = new List<DateRange>();

            foreach (DateRange dr in DateRanges)
            {
                DateRange NewLocalDateRange = new DateRange();
                NewLocalDateRange.StartDate = IFarm_Manager.ToFarmLocalTime(dr.StartDate, farm);
                NewLocalDateRange.EndDate = IFarm_Manager.ToFarmLocalTime(dr.EndDate, farm);
                // Cutting both ends to midnight makes the comparisons in AddDateRange work by day.
                // Events at 8:00 and 17:00 on the same day therefore fall into one range.
                NewLocalDateRange.StartDate = new DateTime(NewLocalDateRange.StartDate.Year, NewLocalDateRange.StartDate.Month, NewLocalDateRange.StartDate.Day, 0, 0, 0, DateTimeKind.Unspecified);    //ignore time of day
                NewLocalDateRange.EndDate = new DateTime(NewLocalDateRange.EndDate.Year, NewLocalDateRange.EndDate.Month, NewLocalDateRange.EndDate.Day, 0, 0, 0, DateTimeKind.Unspecified);    //ignore time of day
                LocalDateRanges.Add(NewLocalDateRange);
            }

            foreach (DateRange dr in LocalDateRanges)
            {
               // Each local range either widens an entry already in NonOverlappedDateRanges or is
               // appended as a new entry.
               NonOverlappedDateRanges.AddDateRange(dr);
            }
           
            
            return NonOverlappedDateRanges.DateRangeString();
        }

        /// <summary>
        /// Widens the first existing range that overlaps NewDateRange or comes within one day of
        /// it; otherwise appends NewDateRange. Example: with Jun 20-21 already present, a new Jun
        /// 22 range passes the first test because Jun 22 is on or before Jun 21 plus one day, so
        /// the entry becomes Jun 20-22. A new Jun 24 range matches nothing and is appended.
        /// </summary>
        public static void AddDateRange(this List<DateRange> DateRanges, DateRange NewDateRange)
        {
            bool FoundAnOverlapOrSimilarity = false;
            foreach (DateRange dr in DateRanges)
            {
                //this whole date ranges concept isn't really midnight-to-midnight. More of a sunset-to-sunset concept.
                //If a day has 3 event, overlap just begins at noon. That way, an event on the day of the 20th, 21st, and 22nd will output as June 20-22,
                //not June 20-23 (which would be wrong)
                //So I can fudge and count a start date as being one day before it actual is.

                if (NewDateRange.StartDate >= dr.StartDate.AddDays(-1)
                    && NewDateRange.StartDate <= dr.EndDate.AddDays(1))
                {
                    //expand the range
                    if (dr.EndDate < NewDateRange.EndDate)
                    {
                        dr.EndDate = NewDateRange.EndDate;
                    }
                    if (dr.StartDate > NewDateRange.StartDate)
                    {
                        dr.StartDate = NewDateRange.StartDate;
                    }
                    FoundAnOverlapOrSimilarity = true;
                    // Only the first matching entry is widened, so one new range changes at most
                    // one entry.
                    break;
                }
                else if (NewDateRange.EndDate >= dr.StartDate.AddDays(-1)
                    && NewDateRange.StartDate <= dr.EndDate.AddDays(1))
                {
                    //expand the range
                    if (dr.EndDate < NewDateRange.EndDate)
                    {
                        // This branch catches a new range that starts earlier but ends within a
                        // day of the entry's start. Example: entry Jun 20-22 and new Jun 15-19
                        // fail the first test (15 is before 19) but pass this one (19 is on or
                        // after 19), so the entry becomes Jun 15-22.
                        dr.EndDate = NewDateRange.EndDate;
                    }
                    if (dr.StartDate > NewDateRange.StartDate)
                    {
                        dr.StartDate = NewDateRange.StartDate;
                    }
                    FoundAnOverlapOrSimilarity = true;
                    break;
                }

            }

            // No entry was touched, so the range is kept as a separate entry.
            if (!FoundAnOverlapOrSimilarity)
            {
                DateRanges.Add(NewDateRange);
            }
        }

        /// <summary>
        /// Joins ranges with ", " and writes the month only when it differs from the start month of
        /// the previous range. Example: Jun 3-3, Jun 5-7 and Jul 1-1 give "Jun 3, 5-7, Jul 1", and
        /// a range that crosses months gives "Jun 29-Jul 2". Years are never written, and an empty
        /// list gives "".
        /// </summary>
        public static string DateRangeString(this List<DateRange> DateRanges)
        {
            string returnstring = "";
            int lastmonth = -1;
            foreach (DateRange dr in DateRanges)
            {
                if (dr.StartDate.Month == dr.EndDate.Month)
                {
                    if (returnstring != "")
                    {
                        returnstring += ", ";
                    }
                    if (dr.StartDate.Day == dr.EndDate.Day)
                    {
                        if (lastmonth == dr.StartDate.Month)
                        {
                            returnstring += dr.StartDate.Day.ToString();
                        }
                        else
                        {
                            returnstring += dr.StartDate.ToString("MMM d");
                        }
                    }
                    else
                    {
                        if (lastmonth == dr.StartDate.Month)
                        {
                            returnstring += dr.StartDate.Day.ToString() + "-" + dr.EndDate.Day.ToString();
                        }
                        else
                        {
                            returnstring += dr.StartDate.ToString("MMM d") + "-" + dr.EndDate.Day.ToString();
                        }
                    }
                    lastmonth = dr.StartDate.Month;
                }
                else
                {
                    if (returnstring != "")
                    {
                        returnstring += ", ";
                    }
                    returnstring += dr.StartDate.ToString("MMM d") + "-" + dr.EndDate.ToString("MMM d");
                    // lastmonth keeps the start month, so after "Jun 29-Jul 2" a following Jul 5
                    // range still prints as "Jul 5".
                    lastmonth = dr.StartDate.Month;
                }

            }
            return returnstring;
        }

        /// <summary>
        /// True when End minus Start is at most max. A range whose end comes before its start has a
        /// negative span, so it passes for any max that is zero or positive.
        /// </summary>
        public static bool IsLessThanOrEquals(this DateRange range, TimeSpan max)
        {
            return max >= range.EndDate - range.StartDate;
        }
    }
}

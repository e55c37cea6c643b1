using System;
using System.ComponentModel;

namespace CropRecordsPCL.Helper
{
    /// <summary>
    /// Season strings of the form "Spring 2025" (January to June) or "Fall 2025" (July to
    /// December).
    /// </summary>
    public static class SeasonHelper
    {
        public static string GetSeasonAndYear(DateTime date)
        {
            string period = date.Month <= 6 ? SwatConstants.Periods.Spring : SwatConstants.Periods.Fall;
            return $"{period} {date.Year}";
        }

        public static string GetPreviousSeasonAndYear(DateTime date)
        {
            return GetPreviousSeasonAndYear(GetSeasonAndYear(date));
        }

        /// <summary>
        /// "Spring 2025" gives "Fall 2024" and "Fall 2025" gives "Spring 2025".
        /// </summary>
        public static string GetPreviousSeasonAndYear(string seasonAndYear)
        {
            var (season, year) = SeasonStringToSeasonAndYear(seasonAndYear);
            return season == SwatConstants.Periods.Fall
                ? $"{SwatConstants.Periods.Spring} {year}"
                : $"{SwatConstants.Periods.Fall} {year - 1}";
        }

        public static (string, int) SeasonStringToSeasonAndYear(string seasonAndYear)
        {
            string[] parts = seasonAndYear.Split(' ');
            return (parts[0], int.Parse(parts[1]));
        }

        /// <summary>
        /// The seasons newest first, Fall then Spring for each year from next year down to 2001,
        /// and the current season.
        /// </summary>
        public static (BindingList<string>, string) SetSeasonData()
        {
            var seasons = new BindingList<string>();
            for (int year = DateTime.Today.Year + 1; year > 2000; year--)
            {
                seasons.Add($"{SwatConstants.Periods.Fall} {year}");
                seasons.Add($"{SwatConstants.Periods.Spring} {year}");
            }

            return (seasons, GetSeasonAndYear(DateTime.Today));
        }
    }
}

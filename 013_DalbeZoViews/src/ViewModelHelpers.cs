/*
 * Fills a season list and picks the current season and crop year for view models.
 */
using System;
using System.ComponentModel;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsWPF;

namespace DalbeZo.Views
{
    public static class ViewModelHelpers
    {
        /// <summary>
        /// Clears the list, then adds Fall and Spring for each year from next year down to 2001; in
        /// 2024 that gives 50 entries starting with "Fall 2025". cropYear becomes the second
        /// space-separated word of the current season and is left unchanged if there is none.
        /// </summary>
        public static void SetSeasonData(BindingList<string> Seasons, ref string season, ref string cropYear)
        {
            Seasons.ClearBindingList<string>();
            
            DateTime yesterday = DateTime.Now;

            for (int year = yesterday.Year + 1; year > 2000; year--)
            {
                Seasons.Add(string.Format("Fall {0}", year.ToString()));
                Seasons.Add(string.Format("Spring {0}", year.ToString()));
            }

            season = GetCurrentSeason();

            try
            {
                string[] parts = season.Split(' ');
                cropYear = parts[1];
            }
            catch { }
        }


        public static string GetCurrentSeason()
        {
            return SeasonHelper.GetSeasonAndYear(DateTime.Today);
        }
    }
}

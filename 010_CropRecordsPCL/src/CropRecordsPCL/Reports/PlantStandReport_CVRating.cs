/*
 * Maps a coefficient of variation to a rating label and a hex colour using the same bands: below
 * 40, 40–80, 80–120, 120–160 and 160 up, so each label keeps its colour. For example, a CV of 85
 * gives "Normal" and yellow.
 */
namespace CropRecordsPCL.Reports
{
    public class PlantStandReport_CVRating
    {
        public static string GetRating(double cv)
        {
            if (cv < 40)
            {
                return "Very Low";
            }else if (cv >= 40 && cv < 80)
            {
                return "Low";
            }
            else if (cv >= 80 && cv < 120)
            {
                return "Normal";
            }
            else if (cv >= 120 && cv < 160)
            {
                return "High";
            }
            else if (cv >= 160)
            {
                return "Very High";
            }
            // Reached only when every comparison fails, as for NaN, giving an empty label.
            return "";
        }

        public static string GetRatingColor(double cv)
        {
            if (cv < 40)
            {
                return "#239C00";
            }
            else if (cv >= 40 && cv < 80)
            {
                return "#6EC700";
            }
            else if (cv >= 80 && cv < 120)
            {
                return "#FFFF00";
            }
            else if (cv >= 120 && cv < 160)
            {
                return "#F7A400";
            }
            else if (cv >= 160)
            {
                return "#EC3400";
            }
            // The same NaN case falls back to white.
            return "#FFFFFF";
        }
    }
}

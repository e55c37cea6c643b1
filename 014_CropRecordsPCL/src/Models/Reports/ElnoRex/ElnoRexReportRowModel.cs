/*
 * Holds one row of an ElnoRex report and maps a coefficient-of-variation value to a five-band
 * rating label and a matching hex colour. The two methods share the same band edges at 40, 80, 120
 * and 160, so a row's Variability and VariabilityColor agree when both come from the same cv.
 */
namespace CropRecordsPCL.Models.Reports.ElnoRex
{
    public class ElnoRexReportRowModel
    {
        public string? ZoneName { get; set; }
        public string? TotalImages { get; set; }
        public string? ZoneColor { get; set; }
        public string? ImagePath { get; set; }
        public string? Variability { get; set; }
        /// <summary>
        /// White is the default, which is also the colour GetRatingColor returns when cv falls in
        /// no band.
        /// </summary>
        public string VariabilityColor { get; set; } = "#FFFFFF";
    }

    public static class ElnoRexReportCvRating
    {
        public static string GetRating(double cv)
        {
            // Bands are half-open: 39.9 is Very Low, 80 exactly is Medium, 160 exactly is Very
            // High. NaN fails every comparison and lands on the discard arm, giving an empty
            // string.
            string rating = cv switch
            {
                < 40 => "Very Low",
                >= 40 and < 80 => "Low",
                >= 80 and < 120 => "Medium",
                >= 120 and < 160 => "High",
                >= 160 => "Very High",
                _ => ""
            };

            return rating;
        }

        public static string GetRatingColor(double cv)
        {
            // Keep these edges identical to GetRating, or a row's label and colour will disagree.
            // NaN gives white here.
            string ratingColor = cv switch
            {
                < 40 => "#239C00",   // Dark Green
                >= 40 and < 80 => "#6EC700",  // Light Green
                >= 80 and < 120 => "#FFFF00",  // Yellow
                >= 120 and < 160 => "#F7A400",  // Orange
                >= 160 => "#EC3400",  // Red
                _ => "#FFFFFF"   // white
            };

            return ratingColor;
        }
    }


}

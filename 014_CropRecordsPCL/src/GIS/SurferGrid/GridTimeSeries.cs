/*
 * Holds the description of one grid in a time series: its file paths, bounding edges, the date
 * range it covers and its grid type.
 */
using System;
using CropRecordsPCL.WaterModel;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridTimeSeries
    {
        /// <summary>
        /// The dates default to 1 January to 31 December of the current year on the local clock.
        /// The names default to "UNKNOWN". FullPNGPath is left unset.
        /// </summary>
        public GridTimeSeries()
        {
            this.GridNumber = 0;
            this.Filename = "UNKNOWN";
            this.FullPath = "UNKNOWN";
            this.DTFrom = new DateTime(DateTime.Now.Year, 1, 1);
            this.DTTo = new DateTime(DateTime.Now.Year, 12, 31);
        }

        public Int32 GridNumber { get; set; }

        public String Filename { get; set; }

        public Double North { get; set; }

        public Double South { get; set; }

        public Double West { get; set; }

        public Double East { get; set; }

        public DateTime DTFrom { get; set; }

        public DateTime DTTo { get; set; }

        public String FullPath { get; set; }

        public String FullPNGPath { get; set; }

        public TypeOfTimeSeriesGrid TypeOfGrid { get; set; }

        /// <summary>
        /// No property in this class has this enum's type.
        /// </summary>
        public enum HowThisWasEnteredIs
        {
            Manually,
            CalculatedInterpolated,
            CalculatedBestFitByDalvoria
        }

    }
}

using SkiaSharp;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportCharts
{
    //This class represents each data entry in the doughnut, with the associated text label and value for the arc
        public class StewardshipDoughnutChartDataEntry
        {
        /// <summary>
        /// The label in the legend
        /// </summary>
        public string DataLabel { get; set; }
        /// <summary>
        /// The effected area
        /// </summary>
            public float Value { get; set; }
        /// <summary>
        /// The color of the arc / square shown in the legend
        /// </summary>
            public SKColor Color { get; set; }
        }
}

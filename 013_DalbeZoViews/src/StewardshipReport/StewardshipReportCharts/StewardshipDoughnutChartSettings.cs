/*
 * Holds the inputs that StewardshipDoughnutGraph reads when drawing: ring width, starting angle in
 * degrees, side margins, title and entries. Entries starts empty, but drawing needs at least one
 * entry.
 */
using System.Collections.Generic;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportCharts
{
    public class StewardshipDoughnutChartSettings
    {
        public float DoughnutWidth { get; set; }
        public float StartingAngle { get; set; }
        public float LeftMargin { get; set; }
        public float RightMargin { get; set; }
        public string Title { get; set; }
        public List<StewardshipDoughnutChartDataEntry> Entries { get; set; } = new List<StewardshipDoughnutChartDataEntry>();
    }
}

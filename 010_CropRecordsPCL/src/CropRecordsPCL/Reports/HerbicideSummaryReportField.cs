/*
 * Data shapes for one field's rows in the herbicide summary report, plus its header, footer and
 * totals holders. The summary loader fills them with preformatted text, and XmlType gives the
 * field and row types the XML names Field and Spray.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("Field")]
    public class HerbicideSummaryReportField
    {
        public string FieldName { get; set; } = "";
        public string Crop { get; set; } = "";
        /// <summary>
        /// Kept as text: the loader writes planting acres with format 0.###, so 12.5 is stored as
        /// "12.5" and 3.14159 as "3.142".
        /// </summary>
        public string Acres { get; set; } = "";
        public List<HerbicideSummaryReportFieldSpray> Sprays { get; set; } = new List<HerbicideSummaryReportFieldSpray>();
    }

    [XmlType("Spray")]
    public class HerbicideSummaryReportFieldSpray
    {
        public string SprayName { get; set; } = "";
        public string Rate { get; set; } = "";
        public string SprayAcres { get; set; } = "";
        /// <summary>
        /// Holds quantity and unit joined by a space, for example 25 and L give "25 L". Rate joins
        /// rate and rate type the same way.
        /// </summary>
        public string TotalQuantityOfProduct{ get; set; } = "";
    }

    public class HerbicideSummaryReportHeader
    {
        public string ConsultantLogo { get; set; } = "";

        public string FarmName { get; set; } = "";

        public string Date { get; set; } = "";

        public string ConsultantInfoLine1 { get; set; } = "";

        public string ConsultantInfoLine2 { get; set; } = "";
    }

    public class HerbicideSummaryReportFooter
    {
        public string ReportDate { get; set; } = "";

        public string ConsultantInfoLine1 { get; set; } = "";

        public string ConsultantInfoLine2 { get; set; } = "";
    }

    public class HerbicideSummaryReportTotals
    {
		public List<HerbicideUsedTotalSpray2> ReportTotals { get; set; } = new List<HerbicideUsedTotalSpray2>();
    }
}

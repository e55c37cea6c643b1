/*
 * Data shapes for the herbicide-used report: a field with one row per product application, the
 * header and footer, and the report-wide totals. The herbicide-used loader fills all of them with
 * preformatted text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("Field")]
    public class HerbicideUsedReportField
    {
        public string FieldName { get; set; } = "";
        public string Crop { get; set; } = "";
        public string Acres { get; set; } = "";
        /// <summary>
        /// Starts as an empty list. The loader adds to it with no null check, so it must still be a
        /// list when loading runs.
        /// </summary>
        public List<HerbicideUsedReportFieldSpray>? Sprays { get; set; } = new List<HerbicideUsedReportFieldSpray>();
    }

    [XmlType("Spray")]
    public class HerbicideUsedReportFieldSpray
    {
        public string SprayName { get; set; } = "";
        public string Rate { get; set; } = "";
        /// <summary>
        /// Acres of the single work order behind this row, not of the whole field.
        /// </summary>
        public string SprayAcres { get; set; } = "";
        public string TotalQuantityOfProduct{ get; set; } = "";
    }

    public class HerbicideUsedReportHeader
    {
        public string ConsultantLogo { get; set; } = "";

        public string FarmName { get; set; } = "";

        public string Date { get; set; } = "";

        public string ConsultantInfoLine1 { get; set; } = "";

        public string ConsultantInfoLine2 { get; set; } = "";
    }

    public class HerbicideUsedReportFooter
    {
        public string ReportDate { get; set; } = "";

        public string ConsultantInfoLine1 { get; set; } = "";

        public string ConsultantInfoLine2 { get; set; } = "";
    }

    public class HerbicideUsedReportTotals
    {
		public List<HerbicideUsedTotalSpray>? ReportTotals { get; set; } = new List<HerbicideUsedTotalSpray>();
    }
}

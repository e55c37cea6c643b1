/*
 * One summary-report section per spray report, holding its short-date text, its fields grouped by
 * crop planting, and that section's herbicide totals.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
	[XmlType("SprayReport")]
	public class HerbicideSummarySprayReport
	{
        public List<HerbicideSummaryReportField> Fields { get; set; } = new List<HerbicideSummaryReportField>();

        public HerbicideSummaryReportTotals Totals { get; set; } = new HerbicideSummaryReportTotals();

        public string SprayReportDate { get; set;} = "";

	}
}

/*
 * Defines the XML shape of the farm seed rate calculator report. The report holds a header, a
 * footer and a list of farms, and each farm holds its seed rate rows. The constructor names the
 * report and registers an embedded XSL stylesheet resource that renders it. toXML serializes the
 * object under the XML type names given by the attributes.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
	/// <summary>
	/// The root element is named "Report" rather than after the class.
	/// </summary>
	[XmlType ("Report")]
    public class FarmSeedRateCalculatorReportXML : GenericReport
	{
        public FarmSeedRateCalculatorReportHeader ReportHeader { get; set; } = new FarmSeedRateCalculatorReportHeader();
        public FarmSeedRateCalculatorReportFooter ReportFooter { get; set; } = new FarmSeedRateCalculatorReportFooter();
        public List<FarmSeedRateCalculatorReportFarm> Farms { get; set; } = new List<FarmSeedRateCalculatorReportFarm>();

        public FarmSeedRateCalculatorReportXML ()
		{
            // No stylesheet file name is set and xslIsGenerated is false; the stylesheet comes
            // from the resource added below.
            xslFileName = "";
			this.ReportName = "FarmSeedRateCalculatorReport";
			xslIsGenerated = false;
			xslFileResources.Add ( "FarmSeedRateCalculatorReport/FarmSeedRateCalculatorReport.xsl" );
		}

		public override string toXML ()
		{
            // The type is passed explicitly so the serializer uses this derived class's members,
            // not those of GenericReport.
            return this.SerializeObject(typeof (FarmSeedRateCalculatorReportXML));
		}
	}

	[XmlType ("Farm")]
	public class FarmSeedRateCalculatorReportFarm
	{
		public string FarmName { get; set; } = "";
		public List<FarmSeedRateCalculatorReport_SeedRate> SeedRates { get; set; } = new List<FarmSeedRateCalculatorReport_SeedRate>();
	}

	public class FarmSeedRateCalculatorReportFooter
	{
		public string ConsultantInfoLine1 { get; set; } = "";
		public string ConsultantInfoLine2 { get; set; } = "";
		public string DatePrinted { get; set; } = "";
	}

	public class FarmSeedRateCalculatorReportHeader
	{
		public string FarmName { get; set; } = "";
		public string FieldName { get; set; } = "";
		public string ConsultantLogo { get; set; } = "";
		public string CropYear { get; set; } = "";
	}

}

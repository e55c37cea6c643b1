/*
 * Root object of the herbicide summary report: a shared header and footer plus one section per
 * spray report. toXML hands this type to the base class's SerializeObject to produce the XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
	[XmlType("Report")]
	public class HerbicideSummaryReportXML : GenericReport
	{
        public HerbicideSummaryReportXML()
		{	
            this.xslFileName ="" ;
            this.ReportName = "HerbicideSummaryReport";
            this.xslIsGenerated = false;

            // The stylesheet is supplied as a resource path in xslFileResources, while xslFileName
            // stays empty.
            this.xslFileResources.Add("SprayReport/HerbicideSummaryReport.xsl");
		}

        public HerbicideSummaryReportHeader ReportHeader { get; set; } = new HerbicideSummaryReportHeader();

        public HerbicideSummaryReportFooter ReportFooter { get; set; } = new HerbicideSummaryReportFooter();

        public List<HerbicideSummarySprayReport> SprayReports { get; set; } = new List<HerbicideSummarySprayReport>();

        public override string toXML() 
        {
            return base.SerializeObject(typeof(HerbicideSummaryReportXML));
        }
	}
}

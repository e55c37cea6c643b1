/*
 * Root object of the herbicide-used report for one spray report: header, footer, a flat list of
 * fields and one totals block. It is serialized by passing this type to the base class's
 * SerializeObject.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
	[XmlType("Report")]
	public class HerbicideUsedReportXML : GenericReport
	{
        public HerbicideUsedReportXML()
		{	
            this.xslFileName ="" ;
            this.ReportName = "HerbicideUsedReport";
            this.xslIsGenerated = false;
            // The stylesheet is supplied as a resource path, while xslFileName stays empty.
            this.xslFileResources.Add("SprayReport/HerbicideUsedReport.xsl");
		}

        public HerbicideUsedReportHeader ReportHeader { get; set; } = new HerbicideUsedReportHeader();

        public HerbicideUsedReportFooter ReportFooter { get; set; } = new HerbicideUsedReportFooter();

        public List<HerbicideUsedReportField> Fields { get; set; } = new List<HerbicideUsedReportField>();   
        public HerbicideUsedReportTotals Totals { get; set; } = new HerbicideUsedReportTotals();

        public override string toXML() 
        {
            return base.SerializeObject(typeof(HerbicideUsedReportXML));
        }
	}
}

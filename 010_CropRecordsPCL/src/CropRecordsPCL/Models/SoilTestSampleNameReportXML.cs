/*
 * Root of the soil test sample name report, serialized as Report with a header, a footer and a
 * list of farms. The constructor names the report and registers its bundled XSL resource path.
 */
using CropRecordsPCL.Helper;
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    [XmlType("Report")]
    public class SoilTestSampleNameReportXML : RenraTec.Reports.GenericReport
    {
        public SoilTestSampleNameReportHeader ReportHeader { get; set; } = new SoilTestSampleNameReportHeader();
        public SoilTestSampleNameReportFooter ReportFooter { get; set; } = new SoilTestSampleNameReportFooter();
        /// <summary>
        /// The farm list reuses the SoilTestID farm and field types.
        /// </summary>
        public List<SoilTestIDReportFarm> Farms { get; set; } = new List<SoilTestIDReportFarm>();

        public SoilTestSampleNameReportXML()
        {
            xslFileName = "";
            ReportName = "SoilTestSampleNameReport";
            xslIsGenerated = false;

            xslFileResources.Add("SoilTestSampleNameReport/SoilTestSampleNameReport.xsl");
        }

        public override string toXML()
        {
            return SerializeObject(typeof(SoilTestSampleNameReportXML));
        }
    }
}

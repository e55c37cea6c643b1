/*
 * Root of the plant stand report, serialized as Report, with one entry in Pages per observation.
 * The constructor points the base report at the PlantStandReport.xsl stylesheet held as a resource
 * instead of a generated one.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]
    public class PlantStandReportXML : GenericReport
    {
        public List<PlantStandReportObservationXML> Pages { get; set; } = new List<PlantStandReportObservationXML>(); //create this from observation

        public PlantStandReportXML()
        {
            xslFileName = "PlantStandReport.xsl";
            this.ReportName = "PlantStandReport";
            this.xslIsGenerated = false;
            this.xslFileResources.Add("PlantStandReport/PlantStandReport.xsl");
        }

        public override string toXML()
        {
            return SerializeObject(typeof(PlantStandReportXML));
        }
    }
}

/*
 * Serves as the root, serialized as "Report", of the bay map report, holding the header, the
 * footer and one BayMapObservation per bay map in BayMapReports. The constructor selects the
 * embedded stylesheet, and toXML serializes the whole object graph for it.
 */
using CropRecordsPCL;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Helper;

using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]
    public class BayMapReportXML: GenericReport
    {
        public BayMapReportHeader ReportHeader { get; set; } = new BayMapReportHeader();
        public BayMapReportFooter ReportFooter { get; set; } = new BayMapReportFooter();

        public List<BayMapReportCreation> BayMapReports = new List<BayMapReportCreation>();

        public BayMapReportXML()
        {

            // There is no stylesheet file name, because the embedded resource added below is used
            // instead.
            xslFileName = "";//ie, BayMapReport.xsl

            this.ReportName = "BayMapsReport";
            this.xslIsGenerated = false;
            xslFileResources.Add("BayMapReport/BayMapsReport.xsl");
        }


        public override string toXML()
        {

            return this.SerializeObject(typeof(BayMapReportXML));
        }
    }
}

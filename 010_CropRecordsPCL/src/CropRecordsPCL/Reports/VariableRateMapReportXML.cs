/*
 * Holds the list of field entries for the variable rate map report and serializes it through the
 * GenericReport base, under the XML element name Report.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Xml.Serialization;
using RenraTec.Reports;


namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]
    public class VariableRateMapReportXML : GenericReport
    {
        public List<VariableRateMapReportField> Fields { get; set; } = new List<VariableRateMapReportField>();

        /// <summary>
        /// XmlSerializer needs a parameterless constructor.
        /// </summary>
        public VariableRateMapReportXML() { }
        /// <summary>
        /// The report-specific stylesheet is added first, followed by the master, header, footer,
        /// fungicide and soil test sheets.
        /// </summary>
        public VariableRateMapReportXML(string reportXslFileName)
        {
            xslFileName = "";
            ReportName = "MAPSReport";
            xslIsGenerated = false;

            xslFileResources.Add("VariableRateMapReport/" + reportXslFileName);
            xslFileResources.Add("Master.xsl");
            xslFileResources.Add("VariableRateMapReport/VariableRateMapsHeader.xsl");
            xslFileResources.Add("VariableRateMapReport/VariableRateMapsFooter.xsl");
            xslFileResources.Add("VariableRateMapReport/VariableRateMapsFungicide.xsl");
            xslFileResources.Add("VariableRateMapReport/VariableRateMapsSoilTests.xsl");
           
        }
        /// <summary>
        /// Passing this type lets the serializer include Fields.
        /// </summary>
        public override string toXML()
        {
            return base.SerializeObject(typeof(VariableRateMapReportXML));
        }
    }

}

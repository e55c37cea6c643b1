/*
 * Report header written as the ReportHeader element. The generated stylesheet reads its
 * ConsultantLogo, FarmName and ConsultantInfoLine1 by XPath, and every value defaults to an empty
 * string.
 */
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("ReportHeader")]
    public class SoilTestReportXMLHeader
    {
        public string ConsultantLogo { get; set; } = "";
        public string FarmName { get; set; } = "";
        public String Date { get; set; } = "";
        public String ConsultantInfoLine1 { get; set; } = "";
        public String ConsultantInfoLine2 { get; set; } = "";
    }
}

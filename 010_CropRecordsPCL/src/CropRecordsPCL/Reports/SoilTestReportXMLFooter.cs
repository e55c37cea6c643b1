/*
 * Footer values for the serialized soil test report: a report date and two consultant info lines,
 * each empty by default.
 */
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    public class SoilTestReportXMLFooter
    {
        public String ReportDate { get; set; } = "";
        public String ConsultantInfoLine1 { get; set; } = "";
        public String ConsultantInfoLine2 { get; set; } = "";
    }
}

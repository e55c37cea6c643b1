/*
 * Footer of the soil test sample name report, holding the consultant lines and the print date.
 */
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    public class SoilTestSampleNameReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }
}

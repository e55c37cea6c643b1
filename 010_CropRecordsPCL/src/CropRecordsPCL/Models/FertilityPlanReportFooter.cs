/*
 * Serializable footer of the fertility plan report, holding the report date and two consultant
 * info lines, all empty by default.
 */
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    [XmlType("ReportFooter")]
    public class FertilityPlanReportFooter
    {
        public string ReportDate { get; set; } = string.Empty;
        public string ConsultantInfoLine1 { get; set; } = string.Empty;
        public string ConsultantInfoLine2 { get; set; } = string.Empty;
    }
}

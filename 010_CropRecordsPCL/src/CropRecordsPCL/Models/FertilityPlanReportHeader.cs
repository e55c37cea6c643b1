/*
 * Serializable header of the fertility plan report, carrying the consultant logo path, farm name,
 * date and two consultant info lines, each empty by default.
 */
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    [XmlType("ReportHeader")]
    public class FertilityPlanReportHeader
    {
        public string ConsultantLogo { get; set; } = string.Empty;
        public string FarmName { get; set; } = string.Empty;
        public string Date { get; set; } = string.Empty;
        public string ConsultantInfoLine1 { get; set; } = string.Empty;
        public string ConsultantInfoLine2 { get; set; } = string.Empty;
        
    }
}

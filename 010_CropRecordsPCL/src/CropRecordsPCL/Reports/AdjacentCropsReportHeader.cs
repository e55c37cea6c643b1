/*
 * Holds the logo path, date and two consultant info lines shown in the adjacent crops report
 * header.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports
{
    public class AdjacentCropsReportHeader
    {
        public string? ConsultantLogo { get; set; } = "";
        public string Date { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }

}

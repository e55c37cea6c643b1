/*
 * Holds the footer lines of the bay map report: consultant name, cell number line and print date.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports
{
    public class BayMapReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";

    }
}

/*
 * Holds the consultant lines and print date shown at the foot of each plant stand page.
 */
namespace CropRecordsPCL.Reports
{
    public class PlantStandReportFooter
	{
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }
}

/*
 * Holds the farm name, field name and consultant logo path for the top of each plant stand page.
 */
namespace CropRecordsPCL.Reports
{
    public class PlantStandReportHeader
	{
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";        
        public string ConsultantLogo { get; set; } = "";
        
    }
}

/*
 * Holds the header values of the bay map report. BayMapReportXMLLoader sets the farm name and the
 * logo and heading image paths.
 */
namespace CropRecordsPCL.Reports
{
    public class BayMapReportHeader
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string? ConsultantLogo { get; set; } = "";
        public string CropYear { get; set; } = "";
        public string HeadingPath { get; set; } = "";
    }
}

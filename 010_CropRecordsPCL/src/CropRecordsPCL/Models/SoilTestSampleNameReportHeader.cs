/*
 * Header of the soil test sample name report, holding the farm, the field and the logo path.
 */
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    public class SoilTestSampleNameReportHeader
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string ConsultantLogo { get; set; } = "";
    }
}

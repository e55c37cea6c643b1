/*
 * One Field row of the tissue test report, with the crop, the acres as text and a list of its
 * field areas.
 */
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    [XmlType("Field")]
    public class TissueTestReportField
    {
        public string FieldName { get; set; } = "";
        public string Crop { get; set; } = "";
        public string Acres { get; set; } = "";

        public List<TissueTestReportFieldArea> FieldAreas { get; set; } = new List<TissueTestReportFieldArea>();
    }
}

/*
 * One Field row of the soil test sample name report, holding the field name and five sample name
 * columns, each empty by default.
 */
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    [XmlType("Field")]
    public class SoilTestIDReportField
    {
        public string FieldName { get; set; } = "";
        public string SampleName1 { get; set; } = "";
        public string SampleName2 { get; set; } = "";
        public string SampleName3 { get; set; } = "";
        public string SampleName4 { get; set; } = "";
        public string SampleName5 { get; set; } = "";
    }
}

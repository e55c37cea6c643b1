/*
 * One farm of the soil test sample name report: a name, five FieldArea strings and its field rows,
 * serialized as a Farm element with empty-string defaults.
 */
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    [XmlType("Farm")]
    public class SoilTestIDReportFarm
    {
        public string FarmName { get; set; } = "";
        public string FieldArea1 { get; set; } = "";
        public string FieldArea2 { get; set; } = "";
        public string FieldArea3 { get; set; } = "";
        public string FieldArea4 { get; set; } = "";
        public string FieldArea5 { get; set; } = "";

        public List<SoilTestIDReportField> Fields { get; set; } = new List<SoilTestIDReportField>();
    }
}

/*
 * Holds one operation cell: a name plus a Tag string that callers fill with either a
 * responsibility tag or a comma-joined list of people. LoadData returns this so calls can be
 * chained.
 */
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("Operation")]
    public class CompanyFarmResponsibilitiesReportOperation
    {
        public string OperationName { get; set; } = "";
        public string Tag { get; set; } = "";

        public CompanyFarmResponsibilitiesReportOperation LoadData(string title, string tag)
        {
            OperationName = title;
            Tag = tag;
            return this;
        }
    }
}

/*
 * Two name-and-quantity records with the same shape, both written by XML serialization under the
 * element name TotalSpray, with each value starting as an empty string rather than null.
 */
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("TotalSpray")]
    public class HerbicideUsedTotalSpray
    {
        public string TotalSprayName { get; set; } = "";
        public string TotalSprayQuantity { get; set; } = "";
    }

    [XmlType("TotalSpray")]
    public class HerbicideUsedTotalSpray2
    {
        public string TotalSprayName { get; set; } = "";
        public string TotalSprayQuantity { get; set; } = "";
    }
}

/*
 * Wraps one line of observation notes, serialized under the type name Note.
 */
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("Note")]
    public class PlantStandReportNote
    {
        public string NoteLine { get; set; } = "";
    }
}

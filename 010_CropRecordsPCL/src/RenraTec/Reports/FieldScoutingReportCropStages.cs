/*
 * One crop row with its stage, serialized as a Crop element; both values default to empty.
 */
using System.Xml.Serialization;

#nullable disable
namespace RenraTec.Reports
{
  [XmlType("Crop")]
  public class FieldScoutingReportCropStages
  {
    public string CropName { get; set; } = "";

    public string CropStage { get; set; } = "";
  }
}

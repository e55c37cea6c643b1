/*
 * Maps a grid entry of a task to attributes A to J: minimum north and east position, cell sizes,
 * maximum column and row, a filename and length, a grid type and a treatment zone code.
 */
using System.Xml.Serialization;
namespace ElreRa.Models;
/// <summary>
/// Every value stays as text, so any conversion to numbers is left to the code that reads it.
/// </summary>
public class TaskDataGrid
{
    [XmlAttribute("A")]
    public string GridMinimumNorthPosition { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string GridMinimumEastPosition { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string GridCellNorthSize { get; set; } = string.Empty;

    [XmlAttribute("D")]
    public string GridCellEastSize { get; set; } = string.Empty;

    [XmlAttribute("E")]
    public string GridMaximumColumn { get; set; } = string.Empty;

    [XmlAttribute("F")]
    public string GridMaximumRow { get; set; } = string.Empty;

    [XmlAttribute("G")]
    public string Filename { get; set; } = string.Empty;

    [XmlAttribute("H")]
    public string Filelength { get; set; } = string.Empty;

    [XmlAttribute("I")]
    public string GridType { get; set; } = string.Empty;

    [XmlAttribute("J")]
    public string TreatmentZoneCode { get; set; } = string.Empty;

    /// <summary>
    /// Each attribute is optional on write. For example, a grid with only a filename set serializes
    /// as an element carrying just the G attribute.
    /// </summary>
    public bool ShouldSerializeGridMinimumNorthPosition() => !string.IsNullOrEmpty(GridMinimumNorthPosition);
    public bool ShouldSerializeGridMinimumEastPosition() => !string.IsNullOrEmpty(GridMinimumEastPosition);
    public bool ShouldSerializeGridCellNorthSize() => !string.IsNullOrEmpty(GridCellNorthSize);
    public bool ShouldSerializeGridCellEastSize() => !string.IsNullOrEmpty(GridCellEastSize);
    public bool ShouldSerializeGridMaximumColumn() => !string.IsNullOrEmpty(GridMaximumColumn);
    public bool ShouldSerializeGridMaximumRow() => !string.IsNullOrEmpty(GridMaximumRow);
    public bool ShouldSerializeFilename() => !string.IsNullOrEmpty(Filename);
    public bool ShouldSerializeFilelength() => !string.IsNullOrEmpty(Filelength);
    public bool ShouldSerializeGridType() => !string.IsNullOrEmpty(GridType);
    public bool ShouldSerializeTreatmentZoneCode() => !string.IsNullOrEmpty(TreatmentZoneCode);
}

/*
 * Holds a polygon as WKT text with its id, its zone soils and its soil entries; both lists start
 * empty.
 */
namespace CropRecordsPCL.Models.SwatSoils;

public class SoilPolygon
{
    public string PolyID { get; set; } = string.Empty;
    public string WKT { get; set; } = string.Empty;
    public List<ZoneSoils> ZoneSoils { get; set; } = new();
    public List<SoilInfo> Soils { get; set; } = new();
}

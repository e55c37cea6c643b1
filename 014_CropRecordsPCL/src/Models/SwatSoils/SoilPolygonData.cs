/*
 * Holds a NetTopologySuite MultiPolygon, which may be null, with its zone soils and soil list;
 * both lists start empty.
 */
using NetTopologySuite.Geometries;

namespace CropRecordsPCL.Models.SwatSoils;

public class SoilPolygonData
{
    public MultiPolygon? Polygon { get; set; }
    
    public List<ZoneSoils> ZoneSoils { get; set; } = new();
    
    public List<SoilInfo> Soils { get; set; } = new();
}

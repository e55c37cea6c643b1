/*
 * Plain mutable data classes with no behavior. CentroidData holds per-polygon attributes, centroid
 * coordinates and an optional polygon geometry. LandformData holds per-landform terrain attributes
 * and model values. PointData is one sampled value at an X/Y position, tagged with a landform.
 */
using NetTopologySuite.Geometries;

namespace JalmeDor.Core.GIS.PolygridsCatena.Models;

public class CentroidData
{
    public int Fid { get; set; }
    public string BRANELORCode { get; set; } = string.Empty;
    public string Landform { get; set; } = "";
    public int LandformCode { get; set; }
    public double Easting { get; set; }    // centroid X
    public double Northing { get; set; }   // centroid Y
    public double CatenaModel { get; set; }
    public double Deviation { get; set; }
    public double Final { get; set; }
    public Geometry? Geometry { get; set; } // original polygon geometry when read from shapefile
}

public class LandformData
{
    public string Index { get; set; } = string.Empty;
    /// <summary>
    /// Elevation, Profile and Plan form the triple that GetNearestNeighbors weights by 3, 2 and 1.5
    /// to rank landforms by similarity.
    /// </summary>
    public double Elevation { get; set; }
    public double Profile { get; set; }
    public double Plan { get; set; }
    public double GridDataModel { get; set; }
    public double? SampleValue { get; set; }
    public double SampleModel { get; set; }
    public double BlendedModel { get; set; }
    public double CatenaModel { get; set; }
}

public class PointData
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Value { get; set; }
    /// <summary>
    /// GetNearestNeighbors filters points by comparing this string with == and uses it as the key
    /// into its LandformData dictionary.
    /// </summary>
    public string Landform { get; set; } = string.Empty;
}

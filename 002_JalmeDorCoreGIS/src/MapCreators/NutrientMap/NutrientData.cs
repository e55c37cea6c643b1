using JalmeDor.Core.GIS.PolygridsCatena.Models;

namespace JalmeDor.Core.GIS.MapCreators.NutrientMap;

/// <summary>
/// Being a record struct, copies share these lists, so items added through a copy are visible in
/// the stored value.
/// </summary>
public record struct NutrientData(List<PointData> PointsData, List<CentroidData> CentroidsData);

// Represents the data for a single point (sample)
public class PointData
{
    public string Landform { get; set; } = "";
    public double Value { get; set; }
    public double X { get; set; }
    public double Y { get; set; }
}

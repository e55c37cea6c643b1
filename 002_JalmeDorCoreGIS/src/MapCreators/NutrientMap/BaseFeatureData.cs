/*
 * Carries one clipped feature's geometry, original attributes, zone id, source index and centroid.
 * All five properties are required and init-only, so each is set once when the object is created.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.LandMapRLibrary;
using NetTopologySuite.IO;
using JalmeDor.Core.GIS.PolygridsCatena;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using JalmeDor.Core.GIS.PolygridsCatena.Models;
namespace JalmeDor.Core.GIS.MapCreators.NutrientMap;

public class BaseFeatureData
{
  public required Geometry ClippedGeometry { get; init; }
  public required AttributesTable OriginalAttributes { get; init; }
  public required string ZoneId { get; init; }
  public required int OriginalIndex { get; init; }
  public required CentroidData Centroid { get; init; }
}

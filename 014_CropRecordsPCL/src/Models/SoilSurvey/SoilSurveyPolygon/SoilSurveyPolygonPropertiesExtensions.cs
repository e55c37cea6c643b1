
/*
 * Copies polygon fields between ISoilSurveyPolygonProperties implementations. ToDto builds a new
 * DTO with every field and the key, while FromDto overwrites a target's fields and replaces its
 * SoilSurveyPolygonID only when includeId is true, so by default an update keeps the target's key.
 */
namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyPolygon;

public static class SoilSurveyPolygonPropertiesExtensions
{
  public static SoilSurveyPolygonDto ToDto(this ISoilSurveyPolygonProperties source) =>
    new()
    {
      SoilSurveyPolygonID = source.SoilSurveyPolygonID,
      PolyID = source.PolyID,
      Source = source.Source,
      Area = source.Area,
      Perimeter = source.Perimeter,
      Shape = source.Shape
    };

  public static void FromDto(
    this ISoilSurveyPolygonProperties target, 
    ISoilSurveyPolygonProperties source,
    bool includeId = false)
  {
    target.PolyID = source.PolyID;
    target.Source = source.Source;
    target.Area = source.Area;
    target.Perimeter = source.Perimeter;
    target.Shape = source.Shape;
    if (includeId)
    {
      target.SoilSurveyPolygonID = source.SoilSurveyPolygonID;
    }
  }
}

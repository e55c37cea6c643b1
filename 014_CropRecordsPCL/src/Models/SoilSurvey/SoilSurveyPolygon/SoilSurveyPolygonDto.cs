
/*
 * Holds a soil polygon's Guid key, its PolyID, Source and Shape strings, and Area and Perimeter as
 * doubles.
 */
namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyPolygon;

public class SoilSurveyPolygonDto : ISoilSurveyPolygonProperties
{
  public Guid SoilSurveyPolygonID { get; set; }

  public string PolyID { get; set; }
  public string Source { get; set; }
  public double Area { get; set; }
  public double Perimeter { get; set; }
  public string Shape { get; set; }
}

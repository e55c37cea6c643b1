/*
 * Bundles one polygon with its array of full components, each carrying a soil name and layers.
 */
using CropRecordsPCL.Models.SoilSurvey.SoilSurveyComponent;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyPolygon;

public class SoilSurveyFullPolygonDto
{
  public SoilSurveyPolygonDto Polygon { get; set; }
  public SoilSurveyFullComponentDto[] Components { get; set; }
}

/*
 * Groups one polygon component with its soil-name record and the array of that soil's layers as a
 * single transfer object.
 */
using CropRecordsPCL.Models.SoilSurvey.SoilSurveyLayer;
using CropRecordsPCL.Models.SoilSurvey.SoilSurverySoilName;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyComponent;

public class SoilSurveyFullComponentDto
{
  public SoilSurveyComponentDto Component { get; set; }
  public SoilSurveySoilNameDto SoilName { get; set; }
  public SoilSurveySoilLayerDto[] Layers { get; set; }
}

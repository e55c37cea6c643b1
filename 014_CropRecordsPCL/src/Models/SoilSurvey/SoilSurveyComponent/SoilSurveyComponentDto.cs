
/*
 * Holds one component of a soil polygon: its PolyID link, CMP number and Percent as shorts, Slope
 * and Stone codes, and the same soil-identifying strings used by soil names and layers, under a
 * Guid key.
 */
namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyComponent;

public class SoilSurveyComponentDto : ISoilSurveyComponentProperties
{
  public Guid SoilSurveyCMPID { get; set; }
  public string PolyID { get; set; }
  public short CMP { get; set; }
  public short Percent { get; set; }
  public string Slope { get; set; }
  public string Stone { get; set; }
  public string LOCSF { get; set; }
  public string Province { get; set; }
  public string SoilCode { get; set; }
  public string Modifier { get; set; }
  public string Profile { get; set; }
  public string SoilID { get; set; }
  public string CMPID { get; set; }
  public string SlopePercent { get; set; }
  public string SlopeLength { get; set; }
}

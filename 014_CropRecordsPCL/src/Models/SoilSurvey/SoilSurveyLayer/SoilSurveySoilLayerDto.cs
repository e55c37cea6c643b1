
/*
 * Holds one layer of a soil as settable properties under a Guid key. It carries the
 * soil-identifying strings shared with components and soil names, LayerNo, the UDepth and LDepth
 * depths as shorts, four Hzn strings, and numeric measurements such as TSand, TSilt, TClay and
 * OrgCarb held as shorts or doubles.
 */
namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyLayer;

public class SoilSurveySoilLayerDto : ISoilSurveySoilLayerProperties
{
  public Guid SoilSurveySoilLayerID { get; set; }
  public string SoilID { get; set; }
  public string Province { get; set; }
  public string SoilCode { get; set; }
  public string Modifier { get; set; }
  public string Profile { get; set; }
  public string LayerNo { get; set; }
  public short UDepth { get; set; }
  public short LDepth { get; set; }
  public string HznLit { get; set; }
  public string HznMas { get; set; }
  public string HznSuf { get; set; }
  public string HznMod { get; set; }
  public short Cofrag { get; set; }
  public string DOMSand { get; set; }
  public short VFSand { get; set; }
  /// <summary>
  /// TSand, TSilt and TClay are read together by Texture, which returns an empty string if any of
  /// them is -9.
  /// </summary>
  public short TSand { get; set; }
  public short TSilt { get; set; }
  public short TClay { get; set; }
  public double OrgCarb { get; set; }
  public double PHCA { get; set; }
  public double PH2 { get; set; }
  public short Bases { get; set; }
  public short CEC { get; set; }
  public double KSat { get; set; }
  public short KP0 { get; set; }
  public short KP10 { get; set; }
  public short KP33 { get; set; }
  public short KP1500 { get; set; }
  public double BD { get; set; }
  public short EC { get; set; }
  public short CACO3 { get; set; }
  public short VonPost { get; set; }
  public short Wood { get; set; }
}

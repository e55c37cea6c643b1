/*
 * Maps layer data between any ISoilSurveySoilLayerProperties implementation and
 * SoilSurveySoilLayerDto, and derives two display strings from a layer. ToDto copies every
 * property with the key, FromDto overwrites a target's fields and sets its key only when asked,
 * and ToDtoFormatted matches ToDto except that HznMas becomes its class from the HorizonMasterCode
 * chart. Texture and OrganicMatter treat -9 as an unmeasured value and return an empty string for
 * it. OrganicMatter multiplies OrgCarb by 1.72 and formats it with at most one decimal in the
 * current culture, so 2.5 gives "4.3" and 1.0 gives 1.72, shown as "1.7".
 */
using static CropRecordsPCL.SoilSurvey.SoilSurvey_Charts;
using CropRecordsPCL.SoilSurvey;
using RenraTec.SoilSurvey;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyLayer;

public static class SoilSurveyLayerPropertiesExtensions
{
  public static SoilSurveySoilLayerDto ToDto(this ISoilSurveySoilLayerProperties source) =>
    new()
    {
      SoilSurveySoilLayerID = source.SoilSurveySoilLayerID,
      SoilID = source.SoilID,
      Province = source.Province,
      SoilCode = source.SoilCode,
      Modifier = source.Modifier,
      Profile = source.Profile,      
      LayerNo = source.LayerNo,
      UDepth = source.UDepth,
      LDepth = source.LDepth,
      HznLit = source.HznLit,
      HznMas = source.HznMas,
      HznSuf = source.HznSuf,
      HznMod = source.HznMod,
      Cofrag = source.Cofrag,
      DOMSand = source.DOMSand,
      VFSand = source.VFSand,
      TSand = source.TSand,
      TSilt = source.TSilt,
      TClay = source.TClay,
      OrgCarb = source.OrgCarb,
      PHCA = source.PHCA,
      PH2 = source.PH2,
      Bases = source.Bases,
      CEC = source.CEC,
      KSat = source.KSat,
      KP0 = source.KP0,
      KP10 = source.KP10,
      KP33 = source.KP33,
      KP1500 = source.KP1500,
      BD = source.BD,
      EC = source.EC,
      CACO3 = source.CACO3,
      VonPost = source.VonPost,
      Wood = source.Wood
    };

  /// <summary>
  /// With includeId left false, the target's SoilSurveySoilLayerID stays as it was, so an update
  /// from a DTO cannot re-key the stored layer.
  /// </summary>
  public static void FromDto(
    this ISoilSurveySoilLayerProperties target,
    ISoilSurveySoilLayerProperties source,
    bool includeId = false)
  {
    target.SoilID = source.SoilID;
    target.Province = source.Province;
    target.SoilCode = source.SoilCode;
    target.Modifier = source.Modifier;
    target.Profile = source.Profile;
    target.LayerNo = source.LayerNo;
    target.UDepth = source.UDepth;
    target.LDepth = source.LDepth;
    target.HznLit = source.HznLit;
    target.HznMas = source.HznMas;
    target.HznSuf = source.HznSuf;
    target.HznMod = source.HznMod;
    target.Cofrag = source.Cofrag;
    target.DOMSand = source.DOMSand;
    target.VFSand = source.VFSand;
    target.TSand = source.TSand;
    target.TSilt = source.TSilt;
    target.TClay = source.TClay;
    target.OrgCarb = source.OrgCarb;
    target.PHCA = source.PHCA;
    target.PH2 = source.PH2;
    target.Bases = source.Bases;
    target.CEC = source.CEC;
    target.KSat = source.KSat;
    target.KP0 = source.KP0;
    target.KP10 = source.KP10;
    target.KP33 = source.KP33;
    target.KP1500 = source.KP1500;
    target.BD = source.BD;
    target.EC = source.EC;
    target.CACO3 = source.CACO3;
    target.VonPost = source.VonPost;
    target.Wood = source.Wood;
    if (includeId)
    {
      target.SoilSurveySoilLayerID = source.SoilSurveySoilLayerID;
    }
  }

  /// <summary>
  /// Only HznMas differs from ToDto: the raw code is replaced by the EntryClass of its
  /// HorizonMasterCode chart entry, so this field carries display text.
  /// </summary>
  public static SoilSurveySoilLayerDto ToDtoFormatted(this ISoilSurveySoilLayerProperties source) =>
    new()
    {
      SoilSurveySoilLayerID = source.SoilSurveySoilLayerID,
      SoilID = source.SoilID,
      Province = source.Province,
      SoilCode = source.SoilCode,
      Modifier = source.Modifier,
      Profile = source.Profile,
      LayerNo = source.LayerNo,
      UDepth = source.UDepth,
      LDepth = source.LDepth,
      HznLit = source.HznLit,
      HznMas = HorizonMasterCode.GetTableEntry(source.HznMas).EntryClass,
      HznSuf = source.HznSuf,
      HznMod = source.HznMod,
      Cofrag = source.Cofrag,
      DOMSand = source.DOMSand,
      VFSand = source.VFSand,
      TSand = source.TSand,
      TSilt = source.TSilt,
      TClay = source.TClay,
      OrgCarb = source.OrgCarb,
      PHCA = source.PHCA,
      PH2 = source.PH2,
      Bases = source.Bases,
      CEC = source.CEC,
      KSat = source.KSat,
      KP0 = source.KP0,
      KP10 = source.KP10,
      KP33 = source.KP33,
      KP1500 = source.KP1500,
      BD = source.BD,
      EC = source.EC,
      CACO3 = source.CACO3,
      VonPost = source.VonPost,
      Wood = source.Wood
    };

  // ! Calculate from value
  public static string Texture(this ISoilSurveySoilLayerProperties source)
  {
    // Sentinel for an unmeasured fraction; if any one of TSand, TSilt or TClay equals it, no
    // texture can be placed and the method returns an empty string.
    const short NOT_A_VALUE = -9;

    if (
      source.TSand != NOT_A_VALUE &&
      source.TSilt != NOT_A_VALUE &&
      source.TClay != NOT_A_VALUE)
    {
      // The three short percentages are widened to double and passed in sand, silt, clay order,
      // and only the Texture member of the triangle's result is returned; for example, 40, 40 and
      // 20 go in as 40.0, 40.0 and 20.0.
      return SoilTextureTriangle.GetTexture(
        Convert.ToDouble(source.TSand), Convert.ToDouble(source.TSilt), Convert.ToDouble(source.TClay))
        .Texture;
    }

    return string.Empty;
  }

  // ! Could be calculated
  public static string OrganicMatter(this ISoilSurveySoilLayerProperties source) => source.OrgCarb == -9 ? string.Empty : (source.OrgCarb * 1.72).ToString("0.#");
}

/*
 * Maps component data between any ISoilSurveyComponentProperties implementation and
 * SoilSurveyComponentDto. ToDto copies every property including the Guid key. FromDto writes a
 * source's values onto an existing target and sets the key only when asked. ToDtoFormatted copies
 * like ToDto but turns the raw Slope and Stone codes into display classes through the statically
 * imported Slope and Stone charts.
 */
using static CropRecordsPCL.SoilSurvey.SoilSurvey_Charts;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyComponent;

public static class SoilSurveyComponentPropertiesExtensions
{
  public static SoilSurveyComponentDto ToDto(this ISoilSurveyComponentProperties source) =>
    new()
    {
      SoilSurveyCMPID = source.SoilSurveyCMPID,
      PolyID = source.PolyID,
      CMP = source.CMP,
      Percent = source.Percent,
      Slope = source.Slope,
      Stone = source.Stone,
      LOCSF = source.LOCSF,
      Province = source.Province,
      SoilCode = source.SoilCode,
      Modifier = source.Modifier,
      Profile = source.Profile,
      SoilID = source.SoilID,
      CMPID = source.CMPID,
      SlopePercent = source.SlopePercent,
      SlopeLength = source.SlopeLength,
    };

  /// <summary>
  /// includeId defaults to false, so updating a stored record from incoming data keeps the target's
  /// SoilSurveyCMPID; pass true only when the key should come from the source too.
  /// </summary>
  public static void FromDto(
    this ISoilSurveyComponentProperties target,
    ISoilSurveyComponentProperties source,
    bool includeId = false)
  {
    target.PolyID = source.PolyID;
    target.CMP = source.CMP;
    target.Percent = source.Percent;
    target.Slope = source.Slope;
    target.Stone = source.Stone;
    target.LOCSF = source.LOCSF;
    target.Province = source.Province;
    target.SoilCode = source.SoilCode;
    target.Modifier = source.Modifier;
    target.Profile = source.Profile;
    target.SoilID = source.SoilID;
    target.CMPID = source.CMPID;
    target.SlopePercent = source.SlopePercent;
    target.SlopeLength = source.SlopeLength;
    if (includeId)
    {
      target.SoilSurveyCMPID = source.SoilSurveyCMPID;
    }
  }

  /// <summary>
  /// Slope and Stone are each looked up in their chart, and only the EntryClass of the entry found
  /// is kept, so this DTO holds class text where ToDto holds the code.
  /// </summary>
  public static SoilSurveyComponentDto ToDtoFormatted(this ISoilSurveyComponentProperties source) => 
    new ()
    {
      SoilSurveyCMPID = source.SoilSurveyCMPID,
      PolyID = source.PolyID,
      CMP = source.CMP,
      Percent = source.Percent,
      Slope = Slope.GetTableEntry(source.Slope).EntryClass,
      Stone = Stone.GetTableEntry(source.Stone).EntryClass,
      LOCSF = source.LOCSF,
      Province = source.Province,
      SoilCode = source.SoilCode,
      Modifier = source.Modifier,
      Profile = source.Profile,
      SoilID = source.SoilID,
      CMPID = source.CMPID,
      SlopePercent = source.SlopePercent,
      SlopeLength = source.SlopeLength,
    };
}

/*
 * Builds sample polygon data: each call to Get returns a polygon with five components, each
 * holding a soil name and four layers, filled mostly with random numbers stored as shorts or their
 * string form. A static counter gives each polygon a distinct sequence number. Each soil index is
 * reused for the soil name and its layers, so they share a SoilID.
 */
using CropRecordsPCL.Models.SoilSurvey.SoilSurveyComponent;
using CropRecordsPCL.Models.SoilSurvey.SoilSurveyLayer;
using CropRecordsPCL.Models.SoilSurvey.SoilSurverySoilName;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyPolygon.SampleData;

public static class SoilSurveyFullPolygonSample
{
  /// <summary>
  /// Next polygon number; it starts at 1 and is shared by all callers for the life of the process,
  /// so the first Get returns "POLY 1" and the second "POLY 2".
  /// </summary>
  private static int PolyID = 1;
  private static readonly Random _random = new ();
  /// <summary>
  /// Each read draws a fresh value from 0 to 998, because Random.Next excludes its upper bound, so
  /// fields filled from it in one initializer usually differ from one another.
  /// </summary>
  static private short ShortRandomNumber => (short)_random.Next(0, 999);

  public static SoilSurveyFullPolygonDto Get()
  {
    // Post-increment: this polygon uses the current counter value, and the stored value moves on
    // by one.
    var polyID = PolyID++;

    // The polygon gets a new Guid, a Source taken from the ToString of the CanSIS polygon-source
    // constant, and random Shape, Area and Perimeter; Area and Perimeter are shorts widened to
    // double.
    var poly = new SoilSurveyPolygonDto
    {
      SoilSurveyPolygonID = Guid.NewGuid(),
      PolyID = $"POLY {polyID}",
      Source = SwatConstants.SoilSurvey.PolygonSource.CanSIS.ToString(),
      Shape = $"{ShortRandomNumber}",
      Area = ShortRandomNumber,
      Perimeter = ShortRandomNumber
    };

    // ! 5 soils
    // ! 4 layers based on soils
    var components = Enumerable.Range(1, 5).Select((soil) => new SoilSurveyFullComponentDto
    {
      Component = new SoilSurveyComponentDto
      {
        SoilSurveyCMPID = Guid.NewGuid(),
        CMP = ShortRandomNumber,
        Percent = ShortRandomNumber,
        PolyID = $"{ShortRandomNumber}",
        CMPID = $"{ShortRandomNumber}",
        Slope = $"{ShortRandomNumber}",
        Stone = $"{ShortRandomNumber}",
        LOCSF = $"{ShortRandomNumber}",
        Province = $"{ShortRandomNumber}",
        SoilCode = $"{ShortRandomNumber}",
        Modifier = $"{ShortRandomNumber}",
        Profile = $"{ShortRandomNumber}",
        SoilID = $"{ShortRandomNumber}",
        SlopePercent = $"{ShortRandomNumber}",
        SlopeLength = $"{ShortRandomNumber}"
      },
      SoilName = new SoilSurveySoilNameDto
      {
        SoilSurveySoilNameID = Guid.NewGuid(),
        SoilID = $"SOIL {soil}",
        Province = $"{ShortRandomNumber}",
        SoilCode = $"{ShortRandomNumber}",
        Modifier = $"{ShortRandomNumber}",
        Profile = $"{ShortRandomNumber}",
        SoilName = $"{ShortRandomNumber}",
        Kind = $"{ShortRandomNumber}",
        WaterTBL = $"{ShortRandomNumber}",
        RootRestri = $"{ShortRandomNumber}",
        RestrType = $"{ShortRandomNumber}",
        Drainage = $"{ShortRandomNumber}",
        PMTex1 = $"{ShortRandomNumber}",
        PMTex2 = $"{ShortRandomNumber}",
        PMTex3 = $"{ShortRandomNumber}",
        PMChem1 = $"{ShortRandomNumber}",
        PMChem2 = $"{ShortRandomNumber}",
        PMChem3 = $"{ShortRandomNumber}",
        MDep1 = $"{ShortRandomNumber}",
        MDep2 = $"{ShortRandomNumber}",
        MDep3 = $"{ShortRandomNumber}",
        Order2 = $"{ShortRandomNumber}",
        GGroup2 = $"{ShortRandomNumber}",
        SGroup2 = $"{ShortRandomNumber}",
        Order3 = $"{ShortRandomNumber}",
        GGroup3 = $"{ShortRandomNumber}",
        SGroup3 = $"{ShortRandomNumber}"
      },
      Layers = Enumerable.Range(1, 4).Select((l) => new SoilSurveySoilLayerDto
      {
        SoilSurveySoilLayerID = Guid.NewGuid(),
        LayerNo = $"{l}",
        SoilID = $"SOIL {soil}",
        Province = $"{ShortRandomNumber}",
        SoilCode = $"{ShortRandomNumber}",
        Modifier = $"{ShortRandomNumber}",
        Profile = $"{ShortRandomNumber}",
        UDepth = ShortRandomNumber,
        LDepth = ShortRandomNumber,
        HznLit = $"{ShortRandomNumber}",
        HznMas = $"{ShortRandomNumber}",
        HznSuf = $"{ShortRandomNumber}",
        HznMod = $"{ShortRandomNumber}",
        Cofrag = ShortRandomNumber,
        DOMSand = $"{ShortRandomNumber}",
        VFSand = ShortRandomNumber,
        TSand = ShortRandomNumber,
        TSilt = ShortRandomNumber,
        TClay = ShortRandomNumber,
        OrgCarb = ShortRandomNumber,
        PHCA = ShortRandomNumber,
        PH2 = ShortRandomNumber,
        Bases = ShortRandomNumber,
        CEC = ShortRandomNumber,
        KSat = ShortRandomNumber,
        KP0 = ShortRandomNumber,
        KP10 = ShortRandomNumber,
        KP33 = ShortRandomNumber,
        KP1500 = ShortRandomNumber,
        BD = ShortRandomNumber,
        EC = ShortRandomNumber,
        CACO3 = ShortRandomNumber,
        VonPost = ShortRandomNumber,
        Wood = ShortRandomNumber
      }).ToArray()
    }).ToArray();

    // Returns the polygon with five SoilSurveyFullComponentDto entries. Entry n (1 to 5) has
    // SoilID "SOIL n" on its soil name and on all four of its layers, whose LayerNo runs "1" to
    // "4". The component's own SoilID and PolyID are separate random strings.
    return new()
    {
      Polygon = poly,
      Components = components
    };
  }
}


/*
 * Carries the naming and classification record for one soil as plain settable properties: the
 * identifying strings it shares with components and layers (SoilID, Province, SoilCode, Modifier,
 * Profile), drainage and restriction fields, three numbered PMTex, PMChem and MDep slots, and
 * second and third Order, GGroup and SGroup slots. All of them are strings except the Guid key,
 * and SoilSurveyFullComponentDto nests one beside a component and its layers.
 */
namespace CropRecordsPCL.Models.SoilSurvey.SoilSurverySoilName;

public class SoilSurveySoilNameDto : ISoilSurveySoilNameProperties
{
  public Guid SoilSurveySoilNameID { get; set; }
  public string SoilID { get; set; }
  public string Province { get; set; }
  public string SoilCode { get; set; }
  public string Modifier { get; set; }
  public string Profile { get; set; }
  public string SoilName { get; set; }
  public string Kind { get; set; }
  public string WaterTBL { get; set; }
  public string RootRestri { get; set; }
  public string RestrType { get; set; }
  public string Drainage { get; set; }
  public string PMTex1 { get; set; }
  public string PMTex2 { get; set; }
  public string PMTex3 { get; set; }
  public string PMChem1 { get; set; }
  public string PMChem2 { get; set; }
  public string PMChem3 { get; set; }
  public string MDep1 { get; set; }
  public string MDep2 { get; set; }
  public string MDep3 { get; set; }
  public string Order2 { get; set; }
  public string GGroup2 { get; set; }
  public string SGroup2 { get; set; }
  public string Order3 { get; set; }
  public string GGroup3 { get; set; }
  public string SGroup3 { get; set; }
}

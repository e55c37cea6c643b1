/*
 * A soil name row keyed by its own ID and a SoilID string, with province, soil code, modifier,
 * profile, kind, drainage and restriction fields, three numbered sets of PMTex, PMChem and MDep
 * values, and two numbered sets of Order, GGroup and SGroup values. Every member other than the ID
 * is a string.
 */
using System;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurverySoilName;

public interface ISoilSurveySoilNameProperties
{
    Guid SoilSurveySoilNameID { get; set; }
    string SoilID { get; set; }
    string Province { get; set; }
    /// <summary>
    /// Province, SoilCode, Modifier and Profile, along with SoilID, also appear in the component
    /// and layer interfaces.
    /// </summary>
    string SoilCode { get; set; }
    string Modifier { get; set; }
    string Profile { get; set; }
    string SoilName { get; set; }
    string Kind { get; set; }
    string WaterTBL { get; set; }
    string RootRestri { get; set; }
    string RestrType { get; set; }
    string Drainage { get; set; }
    string PMTex1 { get; set; }
    string PMTex2 { get; set; }
    string PMTex3 { get; set; }
    string PMChem1 { get; set; }
    string PMChem2 { get; set; }
    string PMChem3 { get; set; }
    string MDep1 { get; set; }
    string MDep2 { get; set; }
    string MDep3 { get; set; }
    string Order2 { get; set; }
    string GGroup2 { get; set; }
    string SGroup2 { get; set; }
    string Order3 { get; set; }
    string GGroup3 { get; set; }
    string SGroup3 { get; set; }
}

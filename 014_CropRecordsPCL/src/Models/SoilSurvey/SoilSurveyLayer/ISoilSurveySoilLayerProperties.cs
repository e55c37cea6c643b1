/*
 * One soil layer, sharing SoilID, Province, SoilCode, Modifier and Profile with the soil name
 * interface, with a string LayerNo and most measured values as shorts. Only OrgCarb, PHCA, PH2,
 * KSat and BD are doubles.
 */
using System;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyLayer;

public interface ISoilSurveySoilLayerProperties
{
    Guid SoilSurveySoilLayerID { get; set; }
    string SoilID { get; set; }
    string Province { get; set; }
    string SoilCode { get; set; }
    string Modifier { get; set; }
    string Profile { get; set; }
    string LayerNo { get; set; }
    short UDepth { get; set; }
    short LDepth { get; set; }
    /// <summary>
    /// The four Hzn fields are strings, and so is DOMSand, while VFSand, TSand, TSilt and TClay are
    /// shorts.
    /// </summary>
    string HznLit { get; set; }
    string HznMas { get; set; }
    string HznSuf { get; set; }
    string HznMod { get; set; }
    short Cofrag { get; set; }
    string DOMSand { get; set; }
    short VFSand { get; set; }
    short TSand { get; set; }
    short TSilt { get; set; }
    short TClay { get; set; }
    double OrgCarb { get; set; }
    double PHCA { get; set; }
    double PH2 { get; set; }
    short Bases { get; set; }
    short CEC { get; set; }
    double KSat { get; set; }
    short KP0 { get; set; }
    short KP10 { get; set; }
    short KP33 { get; set; }
    short KP1500 { get; set; }
    double BD { get; set; }
    short EC { get; set; }
    short CACO3 { get; set; }
    short VonPost { get; set; }
    short Wood { get; set; }
}

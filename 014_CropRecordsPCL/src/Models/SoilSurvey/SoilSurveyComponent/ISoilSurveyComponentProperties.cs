/*
 * A component row tied to a polygon by the PolyID string, with CMP and Percent held as shorts and
 * the slope, stone and soil identity fields as strings.
 */
using System;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyComponent;

public interface ISoilSurveyComponentProperties
{
    Guid SoilSurveyCMPID { get; set; }
    string PolyID { get; set; }
    short CMP { get; set; }
    short Percent { get; set; }
    string Slope { get; set; }
    string Stone { get; set; }
    string LOCSF { get; set; }
    string Province { get; set; }
    string SoilCode { get; set; }
    string Modifier { get; set; }
    string Profile { get; set; }
    string SoilID { get; set; }
    string CMPID { get; set; }
    /// <summary>
    /// SlopePercent and SlopeLength are strings, while Percent is a short.
    /// </summary>
    string SlopePercent { get; set; }
    string SlopeLength { get; set; }
}

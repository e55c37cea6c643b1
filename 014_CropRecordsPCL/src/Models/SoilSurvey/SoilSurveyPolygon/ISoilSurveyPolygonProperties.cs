/*
 * A survey polygon with its own ID, a PolyID string, a Source string, area and perimeter as
 * doubles, and a Shape string.
 */
using System;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyPolygon;

public interface ISoilSurveyPolygonProperties
{
    Guid SoilSurveyPolygonID { get; set; }
    string PolyID { get; set; }
    string Source { get; set; }
    double Area { get; set; }
    double Perimeter { get; set; }
    string Shape { get; set; }
}

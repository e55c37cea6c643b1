/*
 * Plain field attributes shared by IField and the async repository. Nominal acres are a whole
 * number and GPS acres a double, alongside the acres unit, coordinates, names, soil survey polygon
 * and warning text.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldProperties
    {
        Guid FieldID { get; set; }
        string FieldName { get; set; }
        string LandLocation { get; set; }
        long AcresNominal { get; set; }
        double AcresGPS { get; set; }
        string VRWarnings { get; set; }
        bool TestField { get; set; }
        long SoilSurveyPolygonID { get; set; }
        string AcresUnit { get; set; }
        string ShortFieldName { get; set; }
        double Latitude { get; set; }
        double Longitude { get; set; }
    }
}

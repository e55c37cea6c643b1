/*
 * Carries the editable properties of a field plus the owning farm's ID for creating a field; the
 * ToDto and FromDto extensions copy every property except FarmID.
 */
using System;

namespace CropRecordsPCL.Models;

public class FieldCreateDto : IFieldProperties
{
    #region IField Members

    public Guid FarmID { get; set; }
    public Guid FieldID { get; set; }

    public string FieldName { get; set; }
    public string LandLocation { get; set; }
    public Int64 AcresNominal { get; set; }
    public double AcresGPS { get; set; }
        
    public string VRWarnings { get; set; }
    public Boolean TestField { get; set; }
    public Int64 SoilSurveyPolygonID { get; set; }
    public string AcresUnit { get; set; }
    public string ShortFieldName { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }

    #endregion
}

/*
 * Carries a field's properties without any farm reference, and is the type ToDto builds from any
 * IFieldProperties.
 */
using System.ComponentModel.DataAnnotations;
using System;

namespace CropRecordsPCL.Models;

public class FieldDto : IFieldProperties
{
    public Guid FieldID { get; set; }
    /// <summary>
    /// The rule only applies when a DataAnnotations validator runs over the object; assigning null
    /// or empty text directly is not blocked.
    /// </summary>
    [Required(ErrorMessage = "Name cannot be empty.")]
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

}

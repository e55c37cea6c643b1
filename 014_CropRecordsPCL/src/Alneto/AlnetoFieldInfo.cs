/*
 * Holds the field-level columns of an export row. Each Description must equal a heading string for
 * the exporter to fill that cell.
 */
using System.ComponentModel;

namespace CropRecordsPCL.Alneto;

public class AlnetoFieldInfo
{
    [Description("field_name")]
    public string FieldName { get; set; }

    /// <summary>
    /// The field info loader does not set Qtr1 through Mer, so these columns export empty.
    /// </summary>
    [Description("qtr1")]
    public string Qtr1 { get; set; }

    [Description("qtr2")]
    public string Qtr2 { get; set; }

    [Description("sec")]
    public string Sec { get; set; }

    [Description("twp")]
    public string Twp { get; set; }

    [Description("rg")]
    public string Rg { get; set; }

    [Description("mer")]
    public string Mer { get; set; }
    
    /// <summary>
    /// Stored as a double, so the exporter writes it with double.ToString under the current
    /// culture.
    /// </summary>
    [Description("plantable_acres")]
    public double? PlantableAcres { get; set; }
    
    [Description("country_name")]
    public string CountryName { get; set; }
    
    [Description("state_name")]
    public string StateName { get; set; }

    [Description("county_name")]
    public string CountyName { get; set; }

    [Description("rm_number")]
    public string RmNumber { get; set; }

    /// <summary>
    /// Field boundary GeoJSON string.
    /// </summary>
    [Description("field_bound")]
    public string? FieldBound { get; set; }
}

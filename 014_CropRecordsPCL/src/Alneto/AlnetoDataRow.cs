/*
 * Represents one CSV row for one product from one prescription. It carries the grower and farm
 * names, the product columns, and references to shared field and planting info objects.
 */
using System.ComponentModel;

namespace CropRecordsPCL.Alneto;

/// <summary>
/// For each unique VRI (variable rate integration) prescription, a row in the ALNETO data will be generated.
/// </summary>
public class AlnetoDataRow
{
    [Description("grower_name")]
    public string GrowerName { get; set; }
    
    [Description("farm_name")]
    public string FarmName { get; set; }
    
    /// <summary>
    /// Has no Description, so it is not a column itself. The exporter searches this object's
    /// properties after the row's own, and all rows from the same field share this instance.
    /// </summary>
    public AlnetoFieldInfo AlnetoFieldInfo { get; set; }
    
    /// <summary>
    /// Searched last when filling a heading; all rows from one planting share this instance.
    /// </summary>
    public AlnetoCropPlantingInfo AlnetoCropPlantingInfo { get; set; }
    
    [Description("nutrient")]
    public AlnetoNutrientType? Nutrient { get; set; }
    
    [Description("agronomic_practice")]
    public AgronomicPracticeType? AgronomicPractice { get; set; }
    
    [Description("product_name")]
    public string ProductName { get; set; }
    
    [Description("basic_inorganic_additives")]
    public BasicInorganicAdditivesType? BasicInorganicAdditives { get; set; }
    
    [Description("rate")]
    public double? Rate { get; set; }
    
    [Description("application_method")]
    public ApplicationMethodType? ApplicationMethod { get; set; }
    
    [Description("application_depth")]
    public double? ApplicationDepth { get; set; }
    
    [Description("unit")]
    public string Unit { get; set; }

    [Description("app_date")]
    public DateTime? AppDate { get; set; }
}

/*
 * Holds the planting-level values for an export row. Each property is tagged with the CSV column
 * heading that the exporter matches through its Description attribute. Nullable types let an unset
 * value come out as an empty cell.
 */
using System.ComponentModel;

namespace CropRecordsPCL.Alneto;

public class AlnetoCropPlantingInfo
{
    /// <summary>
    /// The Description text must equal a heading string exactly, because the exporter compares with
    /// ==. If the two differ, that column is left blank and no error is raised.
    /// </summary>
    [Description("crop_name")]
    public AlnetoCropNameType? CropName { get; set; }
    
    [Description("year")]
    public int? Year { get; set; }
   
    [Description("seeding_implement")]
    public string SeedingImplement { get; set; }
    
    [Description("tillage_depth")]
    public decimal? TillageDepth { get; set; }
    
    [Description("yield")]
    public decimal? Yield { get; set; }
    
    /// <summary>
    /// The exporter writes DateTime values as yyyy-MM-dd, so any time-of-day part is dropped.
    /// </summary>
    [Description("seeding_date")]
    public DateTime? SeedingDate { get; set; }
    
    [Description("harvest_date")]
    public DateTime? HarvestDate { get; set; }
    
    [Description("tillage_practice")]
    public string TillagePractice { get; set; }
    
    [Description("tillage_practice_start_year")]
    public int? TillagePracticeStartYear { get; set; }
    
    [Description("tile_drainage")]
    public string TileDrainage { get; set; }
    
    [Description("grassed_waterways")]
    public string GrassedWaterways { get; set; }
    
    [Description("wind_breaks")]
    public string WindBreaks { get; set; }
    
    [Description("wildlife_habitat")]
    public string WildlifeHabitat { get; set; }
    
    [Description("grazed")]
    public string Grazed { get; set; }
    
    [Description("manure_applied")]
    public string ManureApplied { get; set; }
    
    [Description("crop_biological")]
    public string CropBiological { get; set; }
    
    [Description("crop_biological_trade_name")]
    public string CropBiologicalTradeName { get; set; }
    
    /// <summary>
    /// The trailing underscore is part of the heading string and must be kept for the match to
    /// succeed.
    /// </summary>
    [Description("has_there_been_a_fire_")]
    public string HasThereBeenAFire { get; set; }
    
    [Description("acres_burnt")]
    public decimal? AcresBurnt { get; set; }
    
    [Description("has_a_wetland_been_drained_")]
    public string HasAWetlandBeenDrained { get; set; }
    
    [Description("acres_drained_2024")]
    public decimal? AcresDrained2024 { get; set; }
    
    [Description("acres_drained_last_five_years")]
    public decimal? AcresDrainedLastFiveYears { get; set; }
    
    [Description("last_sw_year")]
    public int? LastSwYear { get; set; }
}

/*
 * Plain data holder implementing ICropPlantingVarietyProperties: one variety in a planting, linked
 * by CropPlantingID, with rate and unit.
 */
namespace CropRecordsPCL.Models;

public class CropPlantingVarietyDto : ICropPlantingVarietyProperties
{
    public Guid CropPlantingID { get; set; }
    public Guid CropPlantingVarietyID { get; set; }
    public string? CropVarietyDescription { get; set; }
    public Guid CropVarietyID { get; set; }
    public string? CropVarietyName { get; set; }
    public double Rate { get; set; }
    public string? RateUnit { get; set; }
}

/*
 * Plain data holder implementing ICropPlantingProperties, carrying one crop planting's acreage,
 * neighbouring crops, crop year, farm, field and region keys, progress values and date range.
 */
namespace CropRecordsPCL.Models;

public class CropPlantingDto : ICropPlantingProperties
{
    public double Acres { get; set; }
    public bool AcresLinkedToField { get; set; }
    public bool Active { get; set; }
    public Guid CropPlantingID { get; set; }
    public string? CropToEast { get; set; }
    public string? CropToNorth { get; set; }
    public string? CropToSouth { get; set; }
    public string? CropToWest { get; set; }
    public int CropYear { get; set; }
    public Guid FarmID { get; set; }
    public Guid FieldID { get; set; }
    public Guid FieldRegionID { get; set; }
    /// <summary>
    /// The progress values are shorts, and nothing here limits their range.
    /// </summary>
    public short HarvestPercentComplete { get; set; }
    public string? PlantingDescription { get; set; }
    public short SeedingPercentComplete { get; set; }
    /// <summary>
    /// StartDate and EndDate are DateOnly, so they carry no time of day.
    /// </summary>
    public DateOnly StartDate { get; set; }
    public DateOnly EndDate { get; set; }
}

/*
 * Flat, settable carrier for one planting combined with one variety and its crop, filled property
 * by property by the ICropWithPlantingAndVariety ToDto extension. Neighbour crops, descriptions
 * and most text fields may be null.
 */
using CropRecordsPCL.Models.CropPlanting.CropPlanting;

namespace CropRecordsPCL.Models;

public class CropWithPlantingAndVarietyDto : ICropWithPlantingAndVariety
{
    public double Acres { get; set; }
    public bool AcresLinkedToField { get; set; }
    public bool Active { get; set; }
    public Guid CropPlantingID { get; set; }
    public Guid CropPlantingVarietyID { get; set; }
    public string? CropVarietyDescription { get; set; }
    public string? CropToEast { get; set; }
    public string? CropToNorth { get; set; }
    public string? CropToSouth { get; set; }
    public string? CropToWest { get; set; }
    public int CropYear { get; set; }
    public Guid FarmID { get; set; }
    public Guid FieldID { get; set; }
    public Guid FieldRegionID { get; set; }
    /// <summary>
    /// Harvest and seeding progress are held as short values.
    /// </summary>
    public short HarvestPercentComplete { get; set; }
    public string? PlantingDescription { get; set; }
    public short SeedingPercentComplete { get; set; }
    public string? Country { get; set; }
    public string? CropGroup { get; set; }
    public Guid CropID { get; set; }
    public string? CropName { get; set; }
    /// <summary>
    /// Set by ToDto to true when either the variety view or the IObvaTraperties view reports
    /// obsolete.
    /// </summary>
    public bool Obsolete { get; set; }
    public string PlantGroup { get; set; }
    public string? PlantStands { get; set; }
    public string? PlantStandUnit { get; set; }
    public string VRFertLimitGroup { get; set; }
    public string VRPrescFileShortName { get; set; }
    public string? VRShortName { get; set; }
    public string? CropAndVarietyString { get; set; }
    public string? CropAndVarietyString2 { get; set; }
    public Guid CropVarietyID { get; set; }
    public string? CropVarietyName { get; set; }
    public double Rate { get; set; }
    public string? RateUnit { get; set; }
    public string? Description { get; set; }
    /// <summary>
    /// Start and end are calendar dates with no time of day.
    /// </summary>
    public DateOnly StartDate { get; set; }
    public DateOnly EndDate { get; set; }
}

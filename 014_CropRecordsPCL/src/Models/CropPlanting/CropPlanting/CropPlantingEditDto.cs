/*
 * Editable crop-planting values: field, acres, date range, variety, description and planting id.
 */
namespace CropRecordsPCL.Models.CropPlanting.CropPlanting;

public class CropPlantingEditDto : ICropPlantingEdit
{
    public Guid FieldId { get; set; }

    public double Acres { get; set; }
    /// <summary>
    /// CropYear has no setter and is recomputed from StartDate's year on each read, so it tracks
    /// StartDate and ignores EndDate.
    /// </summary>
    public int CropYear { get { return StartDate.Year; } }

    public DateOnly StartDate { get; set; }

    public DateOnly EndDate { get; set; }
    public CropVarietyDto CropVariety { get; set; }
    public string PlantingDescription { get; set; }
    public Guid CropPlantingId { get; set; }
    
    public CropPlantingEditDto()
    {
        
    }
}

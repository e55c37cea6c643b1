/*
 * Declares the editable fields of a crop planting: field, acres, start and end dates, crop variety
 * and description. CropYear has only a getter, so callers cannot set it through this interface.
 */
using System;

namespace CropRecordsPCL.Models.CropPlanting.CropPlanting;

public interface ICropPlantingEdit
{
    public Guid FieldId { get; set; }
    public double Acres { get; set; }
    public int CropYear { get; }
    public DateOnly StartDate { get; set; }
    public DateOnly EndDate { get; set; }
    public CropVarietyDto CropVariety { get; set; }
    public string PlantingDescription { get; set; }
    public Guid CropPlantingId { get; set; }
}

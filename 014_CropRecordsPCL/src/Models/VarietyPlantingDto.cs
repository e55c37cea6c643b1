/*
 * Bundles one variety planting with its crop and variety DTOs, with cloning and a display label.
 */
using CropRecordsPCL.Models.Crops.Crop;

namespace CropRecordsPCL.Models;

public class VarietyPlantingDto
{
    public CropPlantingVarietyDto Planting { get; set; }
    public CropDto Crop { get; set; }
    public CropVarietyDto Variety { get; set; }

    public VarietyPlantingDto Clone()
    {
        return new VarietyPlantingDto
        {
            Crop = Crop.ToDto(),
            Planting = Planting.ToDto(),
            Variety = Variety.ToDto()
        };
    }

    /// <summary>
    /// Returns the first of CropAndVarietyString, CropAndVarietyString2 and the planting's
    /// CropVarietyName that is not exactly an empty string, else the crop name; a whitespace-only
    /// value still counts as text.
    /// </summary>
    public string ToDisplayString()
    {
        if (Variety.CropAndVarietyString != string.Empty)
        {
            return Variety.CropAndVarietyString;
        }

        if (Variety.CropAndVarietyString2 != string.Empty)
        {
            return Variety.CropAndVarietyString2;
        }

        if (Planting.CropVarietyName != string.Empty)
        {
            return Planting.CropVarietyName;
        }

        return Crop.CropName;
    }
}

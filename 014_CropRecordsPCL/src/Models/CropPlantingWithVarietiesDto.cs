/*
 * Pairs one planting with its variety plantings and offers copying and display helpers.
 */
namespace CropRecordsPCL.Models;

public class CropPlantingWithVarietiesDto
{
    public CropPlantingDto Planting { get; set; }
    public List<VarietyPlantingDto> VarietyPlantings { get; set; }


    /// <summary>
    /// Rebuilds the planting through ToDto and each variety planting through its own Clone into a
    /// new list.
    /// </summary>
    public CropPlantingWithVarietiesDto Clone()
    {
        return new CropPlantingWithVarietiesDto()
        {
            Planting = Planting.ToDto(),
            VarietyPlantings = VarietyPlantings.Select(x => x.Clone()).ToList()
        };
    }

    public string CropGroup()
    {
        // Takes the crop group of the first variety planting; no varieties or a null group give an
        // empty string.
        return VarietyPlantings.Select(variety => variety.Crop.CropGroup).FirstOrDefault() ?? string.Empty;
    }

    public string ToDisplayString()
    {
        // Repeated labels appear only once, in first-seen order.
        return string.Join(", ", VarietyPlantings.Select(x => x.ToDisplayString()).Distinct());
    }
}

/*
 * Lists each distinct pair of field id and crop group found in a set of plantings.
 */
namespace CropRecordsPCL.Models;

public static class CropPlantingWithVarietyDtoExtensions
{
    public static (Guid fieldId, string cropGroup)[] GetFieldCropGroups(
        this IEnumerable<CropPlantingWithVarietiesDto> source)
    {
        // Each pair is joined into one string with this delimiter so the HashSet drops duplicates,
        // then split back; two plantings on the same field in the same group yield one tuple.
        const string delimiter = "!::!";
        return source
            .Select(x => $"{x.Planting.FieldID}{delimiter}{x.CropGroup()}")
            .ToHashSet()
            .Select(x =>
            {
                var parts = x.Split(delimiter);
                var fieldId = Guid.Parse(parts[0]);
                var cropGroup = parts[1];
                return (fieldId, cropGroup);
            })
            .ToArray();
    }
}

/*
 * Looks up rooting depths per crop from a fixed table, finds the crop by searching free text for
 * an enum member name, and lists the depths for display.
 */
namespace CropRecordsPCL.WaterModel;

public static class CropRootDepth
{
    /// <summary>
    /// Depths are in millimetres, as GetRootDepthValues shows by dividing by 10 to label
    /// centimetres.
    /// </summary>
    private static readonly Dictionary<CropRootDepthType, int> CropDepths = new Dictionary<CropRootDepthType, int>
    {
        { CropRootDepthType.Wheat, 1100 },
        { CropRootDepthType.Barley, 900 },
        { CropRootDepthType.Canola, 900 },
        { CropRootDepthType.FieldPeas, 800 },
        { CropRootDepthType.Lentils, 600 },
        { CropRootDepthType.Oats, 800 },
        { CropRootDepthType.Flax, 700 },
        { CropRootDepthType.Corn, 1400 },
        { CropRootDepthType.Soybeans, 900 },
        { CropRootDepthType.Sunflower, 1400 },
        { CropRootDepthType.NotFound, 1500 }, // match Undev Root Zone
    };

    /// <summary>
    /// Builds one item per table entry, in dictionary enumeration order; for example, Wheat 1100
    /// gives Name "110 cm" and Value 1100.
    /// </summary>
    public static IEnumerable<RootDepthValueItem> GetRootDepthValues() =>
        CropDepths.Select(kvp => new RootDepthValueItem
        {
            Name = kvp.Value / 10.0 + " cm",
            Value = kvp.Value
        });

    /// <summary>
    /// Returns -1 for an enum value with no table entry, so callers must treat a negative depth as
    /// unknown.
    /// </summary>
    public static int GetRootDepth(CropRootDepthType crop) =>
        CropDepths.TryGetValue(crop, out var depth) ? depth : -1;

    public static int GetRootDepthByCropName(string cropName)
    {
        if (string.IsNullOrEmpty(cropName))
        {
            return -1;
        }

        var cropType = GetCropRootDepthTypeInString(cropName);
        return cropType == null ? -1 : GetRootDepth(cropType.Value);
    }

    /// <summary>
    /// Returns the first enum name, in Enum.GetNames order, found anywhere in input ignoring case.
    /// So "Spring wheat" gives Wheat, an input naming two crops gives whichever is listed first,
    /// and no match gives null rather than NotFound.
    /// </summary>
    public static CropRootDepthType? GetCropRootDepthTypeInString(string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return null;
        }

        var enumNames = Enum.GetNames(typeof(CropRootDepthType));
        foreach (var enumName in enumNames)
        {
            if (input.IndexOf(enumName, StringComparison.OrdinalIgnoreCase) < 0)
            {
                continue;
            }

            if (Enum.TryParse(enumName, out CropRootDepthType cropRootDepthType))
            {
                return cropRootDepthType;
            }
        }

        return null;
    }
}

public class RootDepthValueItem
{
    public string Name { get; set; } = "";
    public double Value { get; set; }
}

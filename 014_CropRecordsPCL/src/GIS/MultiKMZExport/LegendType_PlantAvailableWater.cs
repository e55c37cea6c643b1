/*
 * Titles the plant-available-water legend; the drawing and the values come from the
 * three-annotation base class.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

/// <summary>
/// Legend used for mapping plant available water
/// </summary>
public class LegendType_PlantAvailableWater : LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations
{
    /// <summary>
    /// The base constructor's default makes it call SetStandardLegendTitle, so the override below
    /// sets the title and the "PAW" argument goes unused.
    /// </summary>
    public LegendType_PlantAvailableWater(CreateLegendTypeArgs args) : base(args, "PAW")
    {
    }

    /// <summary>
    /// Formats title as "PAW (mmDepth)" basically
    /// </summary>
    public override void SetStandardLegendTitle(CreateLegendTypeArgs args)
    {
        if (string.IsNullOrWhiteSpace(args.RasterFileSet.units))
        {
            TitleOfLegend = "PAW";
        }
        else
        {
            if (string.IsNullOrWhiteSpace(args.BaseFilename))
            {
                TitleOfLegend = "PAW (" + PrintUnits(args.RasterFileSet.units) + ")";
            }
            else
            {
                TitleOfLegend = args.BaseFilename.Replace("-mm", "") + " (" + PrintUnits(args.RasterFileSet.units) +
                                ")";
            }
        }
    }
}

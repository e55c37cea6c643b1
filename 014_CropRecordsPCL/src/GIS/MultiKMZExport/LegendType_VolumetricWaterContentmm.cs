/*
 * Titles the volumetric water content (mm) legend on the three-annotation base.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_VolumetricWaterContentmm : LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations
{
    /// <summary>
    /// With the base's flag left at true, the override below decides the title. It is "VWC", or the
    /// base filename with every "-mm" removed, followed by the PrintUnits text.
    /// </summary>
    public LegendType_VolumetricWaterContentmm(CreateLegendTypeArgs args) : base(
        LegendType.UpdateArgsLegendTitle(args, "VWC"), "VWC")
    {
    }

    public override void SetStandardLegendTitle(CreateLegendTypeArgs args)
    {
        if (string.IsNullOrWhiteSpace(args.RasterFileSet.units))
        {
            TitleOfLegend = "VWC";
        }
        else
        {
            if (string.IsNullOrWhiteSpace(args.BaseFilename))
            {
                TitleOfLegend = "VWC (" + PrintUnits(args.RasterFileSet.units) + ")";
            }
            else
            {
                TitleOfLegend = args.BaseFilename.Replace("-mm", "") + " (" +
                                PrintUnits(args.RasterFileSet.units) + ")";
            }
        }
    }
}

/*
 * Titles the volumetric water content (percent by volume) legend on the three-annotation base.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_VolumetricWaterContentPercentVol :
    LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations
{
    /// <summary>
    /// The base's formatting flag defaults to true, so the override below sets the title. It is
    /// "VWC", or the base filename with every "-%Vol" removed, followed by the units from
    /// PrintUnits.
    /// </summary>
    public LegendType_VolumetricWaterContentPercentVol(CreateLegendTypeArgs args) : base(
        LegendType.UpdateArgsLegendTitle(args, "VMC"), "VMC")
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
                TitleOfLegend = args.BaseFilename.Replace("-%Vol", "") + " (" + PrintUnits(args.RasterFileSet.units) +
                                ")";
            }
        }
    }
}

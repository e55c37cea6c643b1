/*
 * Gives the five-marking rainbow legend the title "Hills", followed in parentheses by the units
 * formatted by PrintUnits when the raster has units.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_Hills : LegendType_FiveMarkingsRainbow
{
    public LegendType_Hills(CreateLegendTypeArgs args) : base(args)
    {
    }

    public override void SetStandardLegendTitle(CreateLegendTypeArgs args)
    {
        TitleOfLegend = string.IsNullOrWhiteSpace(args.RasterFileSet.units)
            ? "Hills"
            : "Hills (" + PrintUnits(args.RasterFileSet.units) + ")";
    }
}

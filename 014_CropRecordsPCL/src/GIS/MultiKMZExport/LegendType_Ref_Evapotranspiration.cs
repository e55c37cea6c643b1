/*
 * Titles the reference evapotranspiration legend on the five-marking rainbow base. The title is
 * "Ref ET" without units; otherwise it is the base filename or "Ref ET", plus units from
 * PrintUnits.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_Ref_Evapotranspiration : LegendType_FiveMarkingsRainbow
{
    public LegendType_Ref_Evapotranspiration(CreateLegendTypeArgs args) : base(args)
    {
    }

    public override void SetStandardLegendTitle(CreateLegendTypeArgs args)
    {
        if (string.IsNullOrWhiteSpace(args.RasterFileSet.units))
        {
            TitleOfLegend = "Ref ET";
        }
        else
        {
            if (string.IsNullOrWhiteSpace(args.BaseFilename))
            {
                TitleOfLegend = "Ref ET (" + PrintUnits(args.RasterFileSet.units) + ")";
            }
            else
            {
                // Every "-mm_per_day" is removed from the filename, because the units follow in
                // parentheses.
                TitleOfLegend = args.BaseFilename.Replace("-mm_per_day", "") + " (" +
                                PrintUnits(args.RasterFileSet.units) + ")";
            }
        }
    }
}

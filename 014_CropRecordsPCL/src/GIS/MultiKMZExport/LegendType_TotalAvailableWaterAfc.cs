/*
 * Titles the total-available-water legend on the five-marking rainbow base. The title is "TAW"
 * without units; otherwise it is the base filename or "TAW", followed by the PrintUnits units.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_TotalAvailableWaterAfc : LegendType_FiveMarkingsRainbow
{
    public LegendType_TotalAvailableWaterAfc(CreateLegendTypeArgs args) : base(args)
    {
    }

    public override void SetStandardLegendTitle(CreateLegendTypeArgs args)
    {
        if (string.IsNullOrWhiteSpace(args.RasterFileSet.units))
        {
            TitleOfLegend = "TAW";
        }
        else
        {
            if (string.IsNullOrWhiteSpace(args.BaseFilename))
            {
                TitleOfLegend = "TAW (" + PrintUnits(args.RasterFileSet.units) + ")";
            }
            else
            {
                // Every "-mm" in the filename is dropped, so "Field-TAW-mm" becomes "Field-TAW"
                // before the units.
                TitleOfLegend = args.BaseFilename.Replace("-mm", "") + " (" + PrintUnits(args.RasterFileSet.units) +
                                ")";
            }
        }
    }
}

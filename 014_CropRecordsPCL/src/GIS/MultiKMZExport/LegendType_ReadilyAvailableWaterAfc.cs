/*
 * Titles the readily-available-water legend on the five-marking rainbow base. The title is "RAW"
 * without units; otherwise it is the base filename or "RAW", followed by the PrintUnits units.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_ReadilyAvailableWaterAfc : LegendType_FiveMarkingsRainbow
{
    public LegendType_ReadilyAvailableWaterAfc(CreateLegendTypeArgs args) : base(args)
    {
    }

    public override void SetStandardLegendTitle(CreateLegendTypeArgs args)
    {
        if (string.IsNullOrWhiteSpace(args.RasterFileSet.units))
        {
            TitleOfLegend = "RAW";
        }
        else
        {
            if (string.IsNullOrWhiteSpace(args.BaseFilename))
            {
                TitleOfLegend = "RAW (" + PrintUnits(args.RasterFileSet.units) + ")";
            }
            else
            {
                // Every "-mm" in the filename is dropped before the units are appended.
                TitleOfLegend = args.BaseFilename.Replace("-mm", "") + " (" + PrintUnits(args.RasterFileSet.units) +
                                ")";
            }
        }
    }
}

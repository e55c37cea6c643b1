/*
 * Titles the remaining readily-available-water legend. The title is "RAW" without units; otherwise
 * it is the base filename or "RAW", followed by units formatted by PrintUnits.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_ReadilyAvailableWaterRemaining : LegendType_FiveMarkingsRainbow
{
    public LegendType_ReadilyAvailableWaterRemaining(CreateLegendTypeArgs args) : base(args)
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
                // A filename containing "Readily_Available_Water_Remaining-mm" has that text
                // shortened to "RAW_Remaining". Filenames without it pass through unchanged.
                TitleOfLegend = args.BaseFilename.Replace("Readily_Available_Water_Remaining-mm", "RAW_Remaining") +
                                " (" + PrintUnits(args.RasterFileSet.units) + ")";
            }
        }
    }
}

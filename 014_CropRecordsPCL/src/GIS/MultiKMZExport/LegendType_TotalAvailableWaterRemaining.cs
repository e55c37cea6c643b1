/*
 * Titles the remaining total-available-water legend. The title is "TAW" without units; otherwise
 * it is the base filename or "TAW", followed by units formatted by PrintUnits.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_TotalAvailableWaterRemaining : LegendType_FiveMarkingsRainbow
{
    public LegendType_TotalAvailableWaterRemaining(CreateLegendTypeArgs args) : base(args)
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
                // A filename containing "Total_Available_Water_Remaining-mm" has that text
                // replaced by "TAW_Remaining". Other filenames pass through unchanged.
                TitleOfLegend = args.BaseFilename.Replace("Total_Available_Water_Remaining-mm", "TAW_Remaining") +
                                " (" + PrintUnits(args.RasterFileSet.units) + ")";
            }
        }
    }
}

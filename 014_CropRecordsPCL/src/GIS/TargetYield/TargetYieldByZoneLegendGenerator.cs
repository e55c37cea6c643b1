/*
 * Writes a ten-colour rainbow legend whose labels run from a minimum to a maximum value. Each
 * label is rounded to a whole number, and the break-percent labels are left blank.
 */
using CropRecordsPCL.SwatMaps;
using SkiaSharp;
using CropRecordsPCL.TalreVans;

namespace CropRecordsPCL.GIS.TargetYield;

public class TargetYieldByZoneLegendGenerator
{
    public static void GenerateLegend(double minValue, double maxValue, string destinationFilePath, string heading)
    {
        List<string> values = getValuesFromMinAndMax(minValue, maxValue);

        List<SKColor> colors = TenZoneRainbowSpecialLegendColors.SKColorList(); //get the rainbow

        MultiZoneColoredMapLegendWithLabelsGenerator mzcm = new();

        // Ten empty entries, one per legend colour, so no break percentages are shown.
        List<string> breakPercents = new List<string> { "", "", "", "", "", "", "", "", "", "" };

        mzcm.GenerateMultiZoneLegend(breakPercents, values, colors.ToArray(), "", destinationFilePath, heading, 100, false);

    }

    /// <summary>
    /// The first and last labels are the exact min and max. Labels 1 to 8 are midpoints of tenths:
    /// min 100 and max 200 give 115, 125, up to 185.
    /// </summary>
    private static List<string> getValuesFromMinAndMax(double minValue, double maxValue)
    {
        string[] values = new string[10];
        values[0] = minValue.ToString("0");
        values[9] = maxValue.ToString("0");

        var valueRange = maxValue - minValue;
        var incrementValueBy = valueRange / 10;
        for (int i = 1; i <= 8; i++)
        {
            var offsetValue = i + 0.5;
            double newValue = minValue + (offsetValue * incrementValueBy);
            values[i] = (newValue).ToString("0");
        }

        return values.ToList();
    }
}

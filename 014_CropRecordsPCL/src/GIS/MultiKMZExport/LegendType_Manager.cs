/*
 * Extension methods that fill a LegendType's value fields either from the grid's data range or
 * from a configured colour range. SetLegendMaxMin and SetLegend10Zone are the public entry points,
 * and the legend constructors in this document call them. Every path through them also sets
 * TransparencyApplied.
 */
using System.Linq;

namespace CropRecordsPCL.GIS.MultiKMZExport;

/// <summary>
/// Exists to ease the pain of setting up legend types higher up within the code
/// </summary>
public static class LegendType_Manager
{
    public static void SetLegendMaxMin(this LegendType lt, CreateLegendTypeArgs args)
    {
        if (args.LegendSettings.ColorMapMode == GridColorMapMode.UseGridData)
        {
            lt.SetLegendMaxMinToGridMaxMin(args.RasterFileSet);
        }
        else
        {
            lt.SetLegendMaxMinToGridColorRange(args.LegendSettings.ColorMapRange);
        }
    }

    private static void SetLegendMaxMinToGridMaxMin(this LegendType lt, RasterFileSet grd)
    {
        lt.MinValue = grd.Zlo;
        lt.MidValue = ((grd.Zlo + grd.Zhi) / 2);
        lt.UpperValue = grd.Zhi;

        // These are the quarter points between the ends: for Zlo 0 and Zhi 100, Mid is 50, MinMid
        // is 25 and MidUpper is 75.
        lt.MinMidValue = (lt.MidValue + lt.MinValue) / 2;
        lt.MidUpperValue = (lt.UpperValue + lt.MidValue) / 2;

        lt.TransparencyApplied = true;
    }

    private static void SetLegendMaxMinToGridColorRange(this LegendType lt, GridColorRange gridColorRange)
    {
        lt.MinValue = gridColorRange.Zlo;
        lt.MidValue = ((gridColorRange.Zlo + gridColorRange.Zhi) / 2);
        lt.UpperValue = gridColorRange.Zhi;
        lt.MinMidValue = (lt.MidValue + lt.MinValue) / 2;
        lt.MidUpperValue = (lt.UpperValue + lt.MidValue) / 2;

        lt.TransparencyApplied = true;
    }

    public static void SetLegend10Zone(this LegendType lt, RasterFileSet grd)
    {
        // The array holds ten steps from Zlo upward. values[0] is Zlo, and Zhi itself is not
        // stored. For Zlo 0 and Zhi 20000 the step is 2000, so the values run 0, 2000 ... 18000.
        var interval = (grd.Zhi - grd.Zlo) / 10;
        var values = new double[10];

        for (var i = 0; i < 10; i++)
        {
            var value = grd.Zlo + i * interval;
            values[i] = value;
        }

        // 10000 is an arbitrary cutoff between if the value should be 1000 or 10,000
        if (values.Any(x => x > 1000 && x < 10000))
        {
            values = values
                .Select(x => x / 1000).ToArray();

            lt.MinValue = grd.Zlo / 1000;
            lt.UpperValue = grd.Zhi / 1000;
        }
        else if (values.Any(x => x >= 10000))
        {
            values = values
                .Select(x => x / 10000).ToArray();

            lt.MinValue = grd.Zlo / 10000;
            lt.UpperValue = grd.Zhi / 10000;
        }
        else
        {
            lt.MinValue = grd.Zlo;
            lt.UpperValue = grd.Zhi;
        }

        lt.Value10 = values[1];
        lt.Value20 = values[2];
        lt.Value30 = values[3];
        lt.Value40 = values[4];
        lt.MidValue = values[5];
        lt.Value60 = values[6];
        lt.Value70 = values[7];
        lt.Value80 = values[8];
        lt.Value90 = values[9];

        lt.TransparencyApplied = true;
    }
}

/*
 * Builds color palettes and legend color lists for drawing maps with SkiaSharp. ColorMapTable
 * expands a named color map's byte array, fetched from GridColTabColorMap_Manager, into CR_RGBA
 * entries and hands out one SKPaint per palette index. GridColorRange carries a copyable low and
 * high Z pair. The legend classes keep no state and build a fresh list or color on each call, so a
 * caller can change what it gets back without affecting later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.GIS;

/// <summary>
/// The parameterless constructor leaves Colors empty, so GetSKPaintAtPosition only works after the
/// named constructor runs or after Colors is filled by hand.
/// </summary>
public class ColorMapTable
{
    public GridColorMapTypes ColorMapName { get; set; }

    public List<CR_RGBA> Colors { get; set; } = new List<CR_RGBA>();

    public ColorMapTable()
    {

    }
    /// <summary>
    /// Throws for a map name the manager does not return. Otherwise the byte array must hold at
    /// least 1024 bytes (4 header bytes plus 255 times 4), or indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    public ColorMapTable(GridColorMapTypes colorMapType)
    {
        ColorMapName = colorMapType;

        var gridColTabColor = GridColTabColorMap_Manager.GetGridColTabColorMapByName(colorMapType);
        if (gridColTabColor is null)
        {
            throw new Exception("Unknown color type to return.");
        }

        LoadFromColorArray(ref gridColTabColor.ColorMapBytes);
    }

    private void LoadFromColorArray(ref Byte[] colorArray)
    {
        // skip the four header bytes
        int i = 4;

        // 255 colors of four bytes each
        for (int k = 0; k <= 254; k++)
        {
            
            // Entry k reads bytes 4k+4 to 4k+7, so k = 0 takes bytes 4 to 7 and the last entry, k
            // = 254, takes bytes 1020 to 1023. The four bytes go to CR_RGBA in array order.
            CR_RGBA c = new CR_RGBA(colorArray[(k * 4) + i], colorArray[(k * 4) + i + 1], colorArray[(k * 4) + i + 2], colorArray[(k * 4) + i + 3]);
            Colors.Add(c);
        }
    }


    /// <summary>
    /// Function to take the position of a color from the table, usually used to generate the proper bitmaps in output layout functions.
    /// </summary>
    /// <param name="colorPosition"></param>
    /// <returns></returns>
    public SKPaint GetSKPaintAtPosition(int colorPosition)
    {
        // Each call allocates a new SKPaint, which is IDisposable, so the caller owns it and
        // should dispose it. colorPosition must lie between 0 and Colors.Count - 1 (0 to 254 after
        // loading), or the list indexer throws. Convert.ToByte throws OverflowException for any
        // channel outside 0 to 255.
        SKPaint thisPaint = new SKPaint();
        SKColor thisColor = new SKColor(Convert.ToByte(Colors[colorPosition].Red), Convert.ToByte(Colors[colorPosition].Green), Convert.ToByte(Colors[colorPosition].Blue), Convert.ToByte(Colors[colorPosition].Alpha));
        thisPaint.Color = thisColor;

        return thisPaint;
    }
}

public class GridColorRange
{
    public double Zlo { get; set; }

    public double Zhi { get; set; }



    public GridColorRange()
    {

    }


    public GridColorRange(double zlo, double zhi)
    {
        Zlo = zlo;
        Zhi = zhi;
    }

    /// <summary>
    /// Returns an independent copy, so editing one range does not touch the other.
    /// </summary>
    public GridColorRange Clone()
    {
        return new GridColorRange(Zlo, Zhi);
    }
}

public class SoilTestsLowToHighLegendColors
{
    /// <summary>
    /// Returns ten colors. SKColorList_V2_5Colors reuses every other one of them (indexes 0, 2, 4,
    /// 6 and 8) in the same order.
    /// </summary>
    public static List<SKColor> SKColorList_V1_10Colors()
    {
        List<SKColor> list = new List<SKColor>();
        list.Add(new SKColor(160, 000, 000));
        list.Add(new SKColor(210, 045, 000));
        list.Add(new SKColor(226, 101, 000));
        list.Add(new SKColor(249, 160, 000));
        list.Add(new SKColor(203, 225, 010));
        list.Add(new SKColor(013, 156, 049));
        list.Add(new SKColor(007, 167, 101));
        list.Add(new SKColor(001, 177, 149));
        list.Add(new SKColor(002, 145, 207));
        list.Add(new SKColor(004, 069, 137));
        return list;
    }

    public static List<SKColor> SKColorList_V2_5Colors()
    {
        List<SKColor> list = new List<SKColor>();
        list.Add(new SKColor(160, 000, 000));
        list.Add(new SKColor(226, 101, 000));
        list.Add(new SKColor(203, 225, 010));
        list.Add(new SKColor(007, 167, 101));
        list.Add(new SKColor(002, 145, 207));
        return list;
    }
}

public class ActualvsTargetYieldMapLegendColors
{
    /// <summary>
    /// Sizes the list to nine entries with CollectionsMarshal.SetCount and writes through its span.
    /// Entry i matches the color GetColor returns for the i-th band, from below 30 at index 0 up to
    /// 170 and above at index 8.
    /// </summary>
    public static List<SKColor> GetColors()
    {
        int capacity = 9;
        var list = new List<SKColor>(capacity);
        System.Runtime.InteropServices.CollectionsMarshal.SetCount(list, capacity);
        var span = System.Runtime.InteropServices.CollectionsMarshal.AsSpan(list);
        int i = 0;
        span[i++] = new SKColor(204, 000, 000);
        span[i++] = new SKColor(255, 000, 000);
        span[i++] = new SKColor(255,192,000);
        span[i++] = new SKColor(255, 255, 000);
        span[i++] = new SKColor(146, 208, 080);
        span[i++] = new SKColor(000, 176, 080);
        span[i++] = new SKColor(000, 176, 240);
        span[i++] = new SKColor(000, 112, 192);
        span[i++] = new SKColor(112, 048, 160    );
        return list;
    }

    public static SKColor GetColor(double percentage)
    {
        // Bands are tested in rising order, each 20 wide from 30 up to 170. For example, 95 fails
        // the tests for 30, 50, 70 and 90 and lands in the below-110 band, returning (146, 208,
        // 80). Values below 30, including negatives, get the first color. NaN fails every
        // comparison, so it falls through to the last color.
        if (percentage < 30)
            return new SKColor(204, 000, 000);
        else if (percentage < 50)
            return new SKColor(255, 000, 000);
        else if (percentage < 70)
            return new SKColor(255,192,000);
        else if (percentage < 90)
            return new SKColor(255, 255, 000);
        else if (percentage < 110)
            return new SKColor(146, 208, 080);
        else if (percentage < 130)
            return new SKColor(000, 176, 080);
        else if (percentage < 150)
            return new SKColor(000, 176, 240);
        else if (percentage < 170)
            return new SKColor(000, 112, 192);
        else
            return new SKColor(112, 048, 160    );
    }
}

public class TenZoneRainbowLegendColors
{
    public static List<SKColor> SKColorList()
    {
        List<SKColor> list = new List<SKColor>();
        list.Add(new SKColor(200, 000, 000));
        list.Add(new SKColor(227, 105, 000));
        list.Add(new SKColor(246, 207, 000));
        list.Add(new SKColor(203, 255, 000));
        list.Add(new SKColor(100, 228, 000));
        list.Add(new SKColor(000, 133, 008));
        list.Add(new SKColor(000, 232, 207));
        list.Add(new SKColor(000, 104, 255));
        list.Add(new SKColor(104, 000, 255));
        list.Add(new SKColor(221, 000, 222));
        return list;
    }
}

/// <summary>
/// Has the same count and first color as TenZoneRainbowLegendColors, but the other nine entries
/// differ.
/// </summary>
public class TenZoneRainbowSpecialLegendColors
{
    public static List<SKColor> SKColorList()
    {
        List<SKColor> list = new List<SKColor>();
        list.Add(new SKColor(200, 000, 000));
        list.Add(new SKColor(236, 154, 000));
        list.Add(new SKColor(251, 255, 000));
        list.Add(new SKColor(152, 255, 000));
        list.Add(new SKColor(048, 176, 000));
        list.Add(new SKColor(000, 180, 104));
        list.Add(new SKColor(000, 199, 255));
        list.Add(new SKColor(000, 000, 255));
        list.Add(new SKColor(207, 000, 255));
        list.Add(new SKColor(105, 000, 107));
        return list;
    }
}

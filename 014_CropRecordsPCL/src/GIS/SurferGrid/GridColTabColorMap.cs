using System.Security.Cryptography;
using SkiaSharp;

namespace CropRecordsPCL.GIS.SurferGrid;

/// <summary>
/// A named colour table held as the bytes of a COL_TAB file: the four header bytes 0, 1, 0, 0,
/// then 255 RGBA colours running from the low to the high end of a grid, then white.
/// </summary>
public class GridColTabColorMap
{
    public string ColorMapName { get; set; }
    public GridColorMapTypes ColorMapType { get; set; }

    /// <summary>
    /// A field, not a property, so it can be handed on by reference.
    /// </summary>
    public byte[] ColorMapBytes;

    public string ColorMapBytesHash { get; private set; }

    public GridColTabColorMap()
    {
    }

    /// <summary>
    /// Builds the 255 colours from a few colour stops: spread evenly and blended between stops, or,
    /// when banded, as equal bands of one colour each.
    /// </summary>
    public GridColTabColorMap(GridColorMapTypes colorMapType, bool banded, params SKColor[] stops)
    {
        ColorMapName = colorMapType.ToString();
        ColorMapType = colorMapType;
        ColorMapBytes = new byte[4 + 256 * 4];
        ColorMapBytes[1] = 1;
        for (var i = 0; i < 255; i++)
        {
            SKColor color;
            if (banded)
            {
                color = stops[i * stops.Length / 255];
            }
            else
            {
                var position = stops.Length == 1 ? 0 : i / 254.0 * (stops.Length - 1);
                var lower = (int)Math.Floor(position);
                var upper = Math.Min(lower + 1, stops.Length - 1);
                var fraction = position - lower;
                color = new SKColor(
                    (byte)Math.Round(stops[lower].Red + (stops[upper].Red - stops[lower].Red) * fraction),
                    (byte)Math.Round(stops[lower].Green + (stops[upper].Green - stops[lower].Green) * fraction),
                    (byte)Math.Round(stops[lower].Blue + (stops[upper].Blue - stops[lower].Blue) * fraction));
            }

            SetColor(i, color);
        }

        SetColor(255, SKColors.White);
        RefreshColorMapBytesHash(true);
    }

    private void SetColor(int entry, SKColor color)
    {
        ColorMapBytes[4 + entry * 4] = color.Red;
        ColorMapBytes[4 + entry * 4 + 1] = color.Green;
        ColorMapBytes[4 + entry * 4 + 2] = color.Blue;
        ColorMapBytes[4 + entry * 4 + 3] = 255;
    }

    /// <summary>
    /// Computes the hash of the bytes, if none is held yet or when forced (after the bytes change).
    /// </summary>
    public void RefreshColorMapBytesHash(bool force)
    {
        if (force || ColorMapBytesHash == null)
        {
            ColorMapBytesHash = Convert.ToHexString(SHA256.HashData(ColorMapBytes));
        }
    }

    public GridColTab GetGridColTab()
    {
        return GridColTab_FromByteArray.Load(ColorMapBytes);
    }
}

public class GridColTabColorMap_Desert : GridColTabColorMap
{
    public GridColTabColorMap_Desert() : base(GridColorMapTypes.Desert, false,
        new SKColor(250, 240, 200), new SKColor(200, 140, 60), new SKColor(110, 60, 20))
    {
    }
}

public class GridColTabColorMap_RedYellowGreen : GridColTabColorMap
{
    public GridColTabColorMap_RedYellowGreen() : base(GridColorMapTypes.RedYellowGreen, false,
        new SKColor(255, 0, 0), new SKColor(255, 255, 0), new SKColor(0, 160, 0))
    {
    }
}

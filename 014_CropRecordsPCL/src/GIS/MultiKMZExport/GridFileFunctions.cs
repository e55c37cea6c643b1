/*
 * Provides the stream readers that GrdFile uses to load a grid: the float cell block and the
 * COL_TAB colour list. It also has a helper that resets a grid's statistics, origin, Y resolution
 * sign and colours once a new map has been set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.TD;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public static class GridFileFunctions
{
    /// <summary>
    /// Reads exactly nX*nY floats at four bytes each; for example, 100 by 50 cells needs 20,000
    /// bytes. The reads loop because a single Read may return fewer bytes than requested.
    /// </summary>
    public static FloatMap ReadMap(BufferedStream inputStream, int nX, int nY)
    {
        var data = new byte[4 * nX * nY];

        // Ensure all the data is read
        var totalBytesToRead = data.Length;
        var bytesRead = 0;
        while (bytesRead < totalBytesToRead)
        {
            var read = inputStream.Read(data, bytesRead, totalBytesToRead - bytesRead);
            if (read == 0) // End of stream reached
                throw new EndOfStreamException(
                    $"Unexpected end of stream: expected {totalBytesToRead} bytes but only {bytesRead} were read.");

            bytesRead += read;
        }

        return new FloatMap(nX, nY, data);
    }

    /// <summary>
    /// Asynchronous twin of ReadMap, with the same byte count and end-of-stream rule.
    /// </summary>
    public static async Task<FloatMap> ReadMapAsync(BufferedStream inputStream, int nX, int nY)
    {
        var data = new byte[4 * nX * nY];

        // Ensure all the data is read
        var totalBytesToRead = data.Length;
        var bytesRead = 0;
        while (bytesRead < totalBytesToRead)
        {
            var read = await inputStream.ReadAsync(data, bytesRead, totalBytesToRead - bytesRead);
            if (read == 0) // End of stream reached
                throw new EndOfStreamException(
                    $"Unexpected end of stream: expected {totalBytesToRead} bytes but only {bytesRead} were read.");

            bytesRead += read;
        }

        return new FloatMap(nX, nY, data);
    }

    /// <summary>
    /// Parses a COL_TAB stream: a 4-byte header followed by colours of four bytes each, in red,
    /// green, blue, alpha order. It stops when the colour bytes plus the header reach the stream
    /// Length, or when any byte read hits the end.
    /// </summary>
    public static List<SKColor> GetCOL_TABAttributes(BufferedStream inputStream)
    {
        var returnCOLTabAttributes = new List<SKColor>();
        var data = new byte[10];
        var length = inputStream.Length;
        var read = 0;

        // Discard expected premier 4 empty bytes
        inputStream.Read(data, 0, 4);

        // Read remainder of the file
        var reading = true;
        // read counts only colour bytes, so the +4 accounts for the header. For example, a Length
        // of 12 yields 2 colours.
        while (read + 4 < length & reading)
        {
            var red = inputStream.ReadByte();
            var green = inputStream.ReadByte();
            var blue = inputStream.ReadByte();
            var alpha = inputStream.ReadByte();

            // A partial colour at the end of the stream is dropped rather than added.
            if (red == -1 || green == -1 || blue == -1 || alpha == -1)
            {
                reading = false;
            }
            else
            {
                read += 4;
                returnCOLTabAttributes.Add(new SKColor((byte)red, (byte)green, (byte)blue, (byte)alpha));
            }
        }

        return returnCOLTabAttributes;
    }

    /// <summary>
    /// Run after a map has been replaced: it recomputes Zlo/Zhi and the data range, sets the origin
    /// to the lower-left corner, and replaces any colours with the rainbow map.
    /// </summary>
    public static void DefaultSettingsAfterMapSet(this GrdFile grdFile)
    {
        grdFile.update_grd_statistics();
        grdFile.UpdateZloAndZhi();
        grdFile.Easting = grdFile.Xlo;
        grdFile.Northing = grdFile.Ylo;
        grdFile.Yres = Math.Abs(grdFile.Yres) * -1; //yres must be negative for grids. this fixes bad grids
        grdFile.ColorGroups =
            GridColTabColorMap_ToListOfSKColorsConverter.ToListOfSKColors(
                GridColTabColorMap_Factory.GetGridColTabColorMap(GridColorMapTypes.Rainbow));
    }
}

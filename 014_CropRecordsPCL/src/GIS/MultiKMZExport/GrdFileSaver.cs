/*
 * Writes a GrdFile out as three companion files: the binary grid, a .gdw attribute file and a
 * COL_TAB colour table. The binary grid holds the Id text followed by Nx and Ny as 16-bit
 * integers, the X, Y and Z ranges, and the raw float cell values in stored order. The other two
 * files are produced by passing data objects to their own savers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CropRecordsPCL.GIS.SurferGrid;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public static class GrdFileSaver
{
    /// <summary>
    /// The whole file is assembled in memory and then written in one call; FileMode.Create replaces
    /// any existing file.
    /// </summary>
    public static void SaveGrid(this GrdFile gridFile, string fileName)
    {
        var bytes = new List<byte>();
        byte[] tempBytes;

        using (var fs = new FileStream(fileName, FileMode.Create))
        {
            // The Id text is written as UTF-8 with no length prefix or terminator.
            tempBytes = Encoding.UTF8.GetBytes(gridFile.Id);
            bytes.AddRange(tempBytes);
            tempBytes = BitConverter.GetBytes(Convert.ToInt16(gridFile.Nx));
            bytes.AddRange(tempBytes);
            tempBytes = BitConverter.GetBytes(Convert.ToInt16(gridFile.Ny));
            bytes.AddRange(tempBytes);
            tempBytes = BitConverter.GetBytes(gridFile.Xlo);
            bytes.AddRange(tempBytes);
            tempBytes = BitConverter.GetBytes(gridFile.Xhi);
            bytes.AddRange(tempBytes);
            tempBytes = BitConverter.GetBytes(gridFile.Ylo);
            bytes.AddRange(tempBytes);
            tempBytes = BitConverter.GetBytes(gridFile.Yhi);
            bytes.AddRange(tempBytes);
            tempBytes = BitConverter.GetBytes(gridFile.Zlo);
            bytes.AddRange(tempBytes);
            tempBytes = BitConverter.GetBytes(gridFile.Zhi);
            bytes.AddRange(tempBytes);

            var floats = gridFile.Map.GetMapValues();
            tempBytes = new byte[floats.Length * sizeof(float)];
            // The float array is copied byte for byte, so the values keep the machine's byte
            // order, as BitConverter does for the header.
            Buffer.BlockCopy(floats, 0, tempBytes, 0, tempBytes.Length);
            bytes.AddRange(tempBytes);

            fs.Write(bytes.ToArray(), 0, bytes.Count);
        }
    }

    public static void SaveGdw(this GrdFile gridFile, string gdwFileName)
    {
        // Every numeric field is turned into text with ToString(), which formats it in the current
        // culture.
        var gdwData = new GridGDWData
        {
            XResolution = gridFile.Xres.ToString(),
            YResolution = gridFile.Yres.ToString(),
            Easting = gridFile.Easting.ToString(),
            Northing = gridFile.Northing.ToString(),
            MinDataValue = gridFile.minDataValue.ToString(),
            MaxDataValue = gridFile.maxDataValue.ToString(),
            Units = gridFile.units,
            DecimalPrecision = gridFile.decimalPrecision.ToString()
        };
        GridGDWDataSaver.SaveGDWData(gdwData, gdwFileName);
    }

    /// <summary>
    /// An empty colour list produces a table with a count of 0. Otherwise the count is the total
    /// number of entries, duplicates included.
    /// </summary>
    public static void SaveColTab(this GrdFile gridFile, string colTabFileName)
    {
        var gridColTab = new GridColTab
        {
            NumberOfDistinctColors = 0,
            Colors = new List<SKColor>()
        };

        if (gridFile.ColorGroups.Count > 0)
        {
            gridColTab.NumberOfDistinctColors = gridFile.ColorGroups.Count;
            // The table uses the grid's own list object rather than a new list.
            gridColTab.Colors = gridFile.ColorGroups;
        }

        GridColTab_Saver.Save(gridColTab, colTabFileName);
    }

    /// <summary>
    /// The three outputs share one base name; ChangeExtension adds the dot, so "x.grd" also yields
    /// "x.gdw" and "x.COL_TAB".
    /// </summary>
    public static void SaveAllComponents(this GrdFile grdFile, string outputPath)
    {
        SaveGrid(grdFile, outputPath);
        SaveGdw(grdFile, Path.ChangeExtension(outputPath, "gdw"));
        SaveColTab(grdFile, Path.ChangeExtension(outputPath, "COL_TAB"));
    }
}

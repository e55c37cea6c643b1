/*
 * Builds a colour table from four header bytes followed by red, green, blue, alpha groups.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridColTab_FromByteArray
{
    public static GridColTab Load(byte[] byteArray)
    {
        var gridColTab = new GridColTab();
        gridColTab.FirstFourBytes[0] = byteArray[0];
        gridColTab.FirstFourBytes[1] = byteArray[1];
        gridColTab.FirstFourBytes[2] = byteArray[2];
        gridColTab.FirstFourBytes[3] = byteArray[3];
        
        // An array shorter than four bytes, or whose length is not a multiple of four, throws
        // IndexOutOfRangeException.
        for (var i = 4; i < byteArray.Length; i += 4)
        {
            var nextColor = new SKColor(byteArray[i], byteArray[i + 1], byteArray[i + 2], byteArray[i + 3]);
            gridColTab.Colors.Add(nextColor);
        }

        return gridColTab;
    }
}

/*
 * Builds a copy of a colour table with a new colour list. The header byte array is the same
 * instance as the source's, so changing its bytes in one table changes the other.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridColTab_Cloner
{
    public static GridColTab Clone(this GridColTab gridColTabToClone)
    {
        var newGridColTab = new GridColTab
        {
            NumberOfDistinctColors = gridColTabToClone.NumberOfDistinctColors,
            FirstFourBytes = gridColTabToClone.FirstFourBytes,
            Colors = new List<SKColor>()
        };

        // A null source list yields an empty list, not null.
        if (gridColTabToClone.Colors == null)
        {
            return newGridColTab;
        }

        foreach (var oldColor in gridColTabToClone.Colors)
        {
            var newColor = new SKColor(oldColor.Red, oldColor.Green, oldColor.Blue, oldColor.Alpha);
            newGridColTab.Colors.Add(newColor);
        }

        return newGridColTab;
    }
}

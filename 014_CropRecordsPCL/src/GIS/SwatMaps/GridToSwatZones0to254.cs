/*
 * Builds a 255-slot lookup from a grid's colour table by turning each colour's red, green and blue
 * channels into a zone number. The slot index is the colour's position in the table.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

namespace CropRecordsPCL.GIS.SwatMaps;

public static class GridToSwatZones0to254
{
    public static SwatZones0to254 ConvertToSwatZones0to254(this Grid grid)
    {
        var swatZones0To254 = new SwatZones0to254();

        var gColors = grid.GridColTab.Colors;
        // Last slot to fill: 10 colours give 9, and 255 or more give 254. An empty table gives -1,
        // so the loop sets no slot and all slots keep zone 0.
        var NumberOfColors = gColors.Count <= 254 ? gColors.Count - 1 : 254;

        for (int i = 0; i <= NumberOfColors; i++)
        {
            swatZones0To254[i] = GetSwatZoneNumberFromRGBAColor(gColors[i]);
        }

        return swatZones0To254;
    }

    private static SwatZoneNumber GetSwatZoneNumberFromRGBAColor(SkiaSharp.SKColor rgbaColor)
    {
        return GridColorToSwatZone.GetSwatZoneNumberFromColors(rgbaColor.Red, rgbaColor.Green, rgbaColor.Blue);
    }
}

/*
 * Counts runs of adjacent equal colours in a table; one method returns just the count, and the
 * other also returns each run's colour and start position. Both write the count into
 * NumberOfDistinctColors. Colours are compared only with their neighbour, so A, B, A counts three.
 * An empty list throws at Colors[0].
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridColTab_DistinctColorCounter
{
    public static int CountDistinctGridColors(this GridColTab gridColTab)
    {
        var lastColor = new SKColor(gridColTab.Colors[0].Red, gridColTab.Colors[0].Green, gridColTab.Colors[0].Blue, gridColTab.Colors[0].Alpha);
        int count = 1;
        // The loop starts at 0, so the first colour is compared with itself and skipped, which
        // leaves count at 1 for it.
        for (var p = 0; p < gridColTab.Colors.Count; p++)
        {
            if (gridColTab.Colors[p].Red == lastColor.Red && gridColTab.Colors[p].Green == lastColor.Green &&
                gridColTab.Colors[p].Blue == lastColor.Blue && gridColTab.Colors[p].Alpha == lastColor.Alpha)
            {
                continue;
            }

            lastColor = new SKColor(gridColTab.Colors[p].Red, gridColTab.Colors[p].Green, gridColTab.Colors[p].Blue, gridColTab.Colors[p].Alpha);
            count = count + 1;
        }

        gridColTab.NumberOfDistinctColors = count;
        return count;
    }

    public static (int NumberOfDistinctColors, List<SKColor> Colors, List<int> Index) CountDistinctGridColorsAndAlsoReturnTheListOfColors(this GridColTab gridColTab)
    {
        var distinctColors = new List<SKColor>();
        var indexes = new List<int>();

        var lastColor = new SKColor(gridColTab.Colors[0].Red, gridColTab.Colors[0].Green, gridColTab.Colors[0].Blue, gridColTab.Colors[0].Alpha);
        var count = 1;
        distinctColors.Add(lastColor);
        // Example: colours R, R, G, G, B give count 3, colours R, G, B and indexes 0, 2, 4.
        indexes.Add(0);
        for (var p = 0; p < gridColTab.Colors.Count; p++)
        {
            if (gridColTab.Colors[p].Red == lastColor.Red && gridColTab.Colors[p].Green == lastColor.Green && gridColTab.Colors[p].Blue == lastColor.Blue &&
                gridColTab.Colors[p].Alpha == lastColor.Alpha)
            {
                continue;
            }

            lastColor = new SKColor(gridColTab.Colors[p].Red, gridColTab.Colors[p].Green, gridColTab.Colors[p].Blue, gridColTab.Colors[p].Alpha);
            count += 1;
            distinctColors.Add(lastColor);
            // p is the position where the new run starts.
            indexes.Add(p);
        }

        gridColTab.NumberOfDistinctColors = count;
        return (count, distinctColors, indexes);
    }
}

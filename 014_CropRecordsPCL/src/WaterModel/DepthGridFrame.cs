/*
 * Combines four depth-layer grids into one grid cell by cell, and does the same for their optional
 * tracked grids. DepthGrid pairs a layer label with its grid, tracked grid and scale factor. The
 * manager supplies the standard four labels and merges layers by weighted sum, weighted average or
 * first layer only. Layers are matched purely by point index, so all inputs must share point count
 * and order.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.WaterModel;

/// <summary>
/// One layer. Depth is only a label, and ScaleFactor, default 1.0, multiplies every value of this
/// layer when layers are combined.
/// </summary>
public class DepthGrid(string depth)
{
    public DepthGrid(string depth, double scaleFactor) : this(depth)
    {
        ScaleFactor = scaleFactor;
    }

    public Grid? Grid;
    public Grid? TrackedGrid;
    public double ScaleFactor = 1.0;
    public string Depth = depth;
}

public static class DepthGrid_Manager
{
    /// <summary>
    /// Returns four layers with only their labels set, so Grid, and TrackedGrid if used, must be
    /// filled before combining.
    /// </summary>
    public static List<DepthGrid> Standard_12_24_36_48_inch_Depths() =>
    [
        new DepthGrid("12 Inches Depth"),
        new DepthGrid("24 Inches Depth"),
        new DepthGrid("36 Inches Depth"),
        new DepthGrid("48 Inches Depth"),
    ];

    /// <summary>
    /// Needs at least four entries, each with Grid set, and ignores any entries past the fourth. If
    /// the first entry has a TrackedGrid, the next three must have one as well. The result is built
    /// from a clone of the first layer with its points replaced.
    /// </summary>
    public static (Grid, Grid?) CombineDepthGrids(List<DepthGrid> depthGrids, TotalGridOperation totalGridOperation,
        HydrologyGridType? hydrologyGrid)
    {
        var returnGrid = GridCloner.Clone(depthGrids[0].Grid);
        // Without tracked grids, the second result is this empty Grid rather than null.
        Grid? returnTrackedGrid = new Grid();
        var hasTrackedGrid = depthGrids[0].TrackedGrid is not null;
        if (hasTrackedGrid)
        {
            returnTrackedGrid = GridCloner.Clone(depthGrids[0].TrackedGrid);
        }

        var depthGrids0Points = depthGrids[0].Grid!.Points.ToArray();
        var depthGrids1Points = depthGrids[1].Grid!.Points.ToArray();
        var depthGrids2Points = depthGrids[2].Grid!.Points.ToArray();
        var depthGrids3Points = depthGrids[3].Grid!.Points.ToArray();

        GridPoint[]? depthGrids0TrackedPoints = null;
        GridPoint[]? depthGrids1TrackedPoints = null;
        GridPoint[]? depthGrids2TrackedPoints = null;
        GridPoint[]? depthGrids3TrackedPoints = null;

        if (hasTrackedGrid)
        {
            depthGrids0TrackedPoints = depthGrids[0].TrackedGrid!.Points.ToArray();
            depthGrids1TrackedPoints = depthGrids[1].TrackedGrid!.Points.ToArray();
            depthGrids2TrackedPoints = depthGrids[2].TrackedGrid!.Points.ToArray();
            depthGrids3TrackedPoints = depthGrids[3].TrackedGrid!.Points.ToArray();
        }

        var depth1ScaleFactor = depthGrids[0].ScaleFactor;
        var depth2ScaleFactor = depthGrids[1].ScaleFactor;
        var depth3ScaleFactor = depthGrids[2].ScaleFactor;
        var depth4ScaleFactor = depthGrids[3].ScaleFactor;

        // Tracked values use the same per-layer factors as the main values.
        var trackedDepth1ScaleFactor = depthGrids[0].ScaleFactor;
        var trackedDepth2ScaleFactor = depthGrids[1].ScaleFactor;
        var trackedDepth3ScaleFactor = depthGrids[2].ScaleFactor;
        var trackedDepth4ScaleFactor = depthGrids[3].ScaleFactor;

        // The clones keep the first layer's header and settings; their points are cleared here and
        // rebuilt in order below.
        returnGrid.Points.Clear();
        if (hasTrackedGrid)
        {
            returnTrackedGrid!.Points.Clear();
        }

        for (var i = 0; i < depthGrids[0].Grid!.Points.Count; i++)
        {
            var newPoint = depthGrids0Points[i].Clone();
            var newTrackedPoint = new GridPoint();
            if (hasTrackedGrid)
            {
                newTrackedPoint = depthGrids0TrackedPoints![i].Clone();
            }

            // Only the first layer's value is compared with the null marker. Such a cell is copied
            // unchanged and unscaled, together with its tracked cell.
            if (newPoint.Value == returnGrid.NullValueFloat)
            {
                returnGrid.Points.Add(newPoint);
                if (hasTrackedGrid)
                {
                    returnTrackedGrid!.Points.Add(newTrackedPoint);
                }

                continue;
            }

            if (totalGridOperation == TotalGridOperation.Sum)
            {
                newPoint.Value = (newPoint.Value * depth1ScaleFactor) + (depthGrids1Points[i].Value * depth2ScaleFactor) + (depthGrids2Points[i].Value * depth3ScaleFactor) + (depthGrids3Points[i].Value * depth4ScaleFactor);
                if (hasTrackedGrid)
                {
                    newTrackedPoint.Value = (newTrackedPoint.Value * trackedDepth1ScaleFactor) + (depthGrids1TrackedPoints![i].Value * trackedDepth2ScaleFactor) + (depthGrids2TrackedPoints![i].Value * trackedDepth3ScaleFactor) + (depthGrids3TrackedPoints![i].Value * trackedDepth4ScaleFactor);
                }
            }
            else if (totalGridOperation == TotalGridOperation.Average)
            {
                // The divisor is always 4, whatever the scale factors. For example, layers 10, 20,
                // 30 and 40 at factor 1 give 25, where Sum would give 100.
                newPoint.Value = ((newPoint.Value * depth1ScaleFactor) + (depthGrids1Points[i].Value * depth2ScaleFactor) + (depthGrids2Points[i].Value * depth3ScaleFactor) + (depthGrids3Points[i].Value * depth4ScaleFactor)) / 4;
                if (hasTrackedGrid)
                {
                    newTrackedPoint.Value = ((newTrackedPoint.Value * trackedDepth1ScaleFactor) + (depthGrids1TrackedPoints![i].Value * trackedDepth2ScaleFactor) + (depthGrids2TrackedPoints![i].Value * trackedDepth3ScaleFactor) + (depthGrids3TrackedPoints![i].Value * trackedDepth4ScaleFactor)) / 4;
                }
            }
            else if (totalGridOperation == TotalGridOperation.FirstLayerOnly)
            {
                // Only layer one counts here, so a value of 8 with factor 0.5 becomes 4.
                newPoint.Value *= depth1ScaleFactor;
                if (hasTrackedGrid)
                {
                    newTrackedPoint.Value *= trackedDepth1ScaleFactor;
                }
            }
            else
            {
                // Any other operation value aborts the whole combine with an exception naming the
                // grid type's Title.
                throw new Exception("Selected Grid type (" + hydrologyGrid!.Title + ") has not been determined if it should sum or average the grids. You need to set this operation.");
            }

            returnGrid.Points.Add(newPoint);
            if (hasTrackedGrid)
            {
                returnTrackedGrid!.Points.Add(newTrackedPoint);
            }
        }

        // This also runs without tracked grids, so the empty second grid receives the main grid's
        // colour map too.
        returnTrackedGrid!.LegendSettings.ColorMap = returnGrid.LegendSettings.ColorMap;

        return (returnGrid, returnTrackedGrid);
    }
}

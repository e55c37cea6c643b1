/*
 * Makes a sparse copy of a grid by keeping only points whose value differs from the grid's null
 * value, and then refreshes the value range.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridFullToSparseConverter
    {
        public static Grid CloneAndConvertFullGridToSparse(this Grid fullGrid)
        {
            var nullvalue = fullGrid.NullValueFloat;
            var sparseGrid = fullGrid.Clone();
            var points = new List<GridPoint>();
            // The clone's copied points are replaced by a fresh list, so only the filtered points
            // remain.
            sparseGrid.Points = points;
            foreach (var t in fullGrid.Points)
            {
                if (t.Value != nullvalue)
                {
                    // Each kept point is rebuilt from its coordinates, pixel indices and radii,
                    // with Value passed for both value arguments.
                    sparseGrid.Points.Add(new GridPoint(t.X, t.Y, t.Value, t.Value, t.XPos, t.YPos, t.XRadius, t.YRadius));
                }
            }
#pragma warning disable CS0618 // Type or member is obsolete
            sparseGrid.UpdateValueLowAndValueHigh();
#pragma warning restore CS0618 // Type or member is obsolete

            return sparseGrid;
        }

    }
}

/*
 * Spreads each non-null pixel's value over the neighbouring pixels found by the radius search, on
 * a full clone of the grid. The point list is then rebuilt row by row using a second grid as a
 * mask. Pixels where the mask is null, or that fall outside the mask's bounds, become null. Two 2D
 * arrays are taken from the clone: one is left for neighbour lookups and the other receives the
 * written values.
 */
using System;
using System.Collections.Generic;
using CropRecordsSwatMapsVectorized;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridFiller
    {
        /// <summary>
        /// Fills by rating of a pixel. The radius for each pixel is the one that was calculated for it.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="boolIsEnabled"></param>
        /// <param name="gridToUseForMask"></param>
        /// <returns></returns>
        public static Grid CloneAndFill(this Grid g, bool enabled, double xRadius, double yRadius, string fillUnits, Grid gridToUseForMask)
        {
            var gF = g.Clone(); ;
            // When disabled, the result is a plain clone with no conversion or fill.
            if (!enabled) return gF;

            // A sparse grid is converted to full first, so every pixel has a point to write into.
            if (!g.GridTypeFull)
            {
                gF = g.CloneAndConvertSparseGridToFull();
            }
#pragma warning disable CS0618 // Type or member is obsolete
            gF.UpdateValueLowAndValueHigh();
#pragma warning restore CS0618 // Type or member is obsolete

            var original2dGrid = gF.Make2DPointArrayFromGridParallel();
            var gridToChange2d = gF.Make2DPointArrayFromGridParallel();

            foreach (var thisGP in gF.Points)
            {
                if (thisGP.Value != gF.NullValueFloat)
                {
                    // The neighbour search receives g, the original grid, together with the
                    // untouched original2dGrid, while writes go to gridToChange2d.
                    var pointsToChange = thisGP.FindPointsByCenterPointWithinThisDistanceOrPixels(xRadius, yRadius, fillUnits, g, original2dGrid,"fill");

                    foreach (var p in pointsToChange)
                    {
                        // Overlapping neighbourhoods are overwritten in the order of gF.Points, so
                        // the last centre point to reach a pixel sets its value.
                        gridToChange2d[p.XPos, p.YPos].Value = thisGP.Value;
                    }

                }
            }
            // Points are rebuilt in y-outer, x-inner order from the written array.
            gF.Points = new List<GridPoint>();

            var mask2d = gridToUseForMask.Make2DPointArrayFromGridParallel();

            var maskMaxX = mask2d.GetUpperBound(0);
            var maskMaxY = mask2d.GetUpperBound(1);
            for (var y = 0; y < gF.YRows; y++)
            {
                for (var x = 0; x < gF.XCols; x++)
                {
                    // The mask may be smaller than the filled grid; pixels beyond its upper bounds
                    // are emitted with the null value.
                    if (x > maskMaxX || y > maskMaxY)
                    {
                        var gP = ObjectCopier.Clone(gridToChange2d[x, y]);
                        gP.Value = gF.NullValueFloat;
                        gF.Points.Add(gP);
                    }
                    else if (mask2d[x, y].Value != gridToUseForMask.NullValueFloat)
                    {
                        // The pixel is kept with its filled value only where the mask pixel is
                        // non-null.
                        gF.Points.Add(gridToChange2d[x, y]);
                    }
                    else
                    {
                        var gP = ObjectCopier.Clone(gridToChange2d[x, y]);
                        gP.Value = gF.NullValueFloat;
                        gF.Points.Add(gP);
                    }
                }
            }

#pragma warning disable CS0618 // Type or member is obsolete
            // The range is recomputed after masking, so null pixels are excluded from ValueLow and
            // ValueHigh.
            gF.UpdateValueLowAndValueHigh();
#pragma warning restore CS0618 // Type or member is obsolete


            return gF;

        }

        
    }
}

using CropRecordsPCL.Helper;
using System;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridSmoother
    {
        /// <summary>
        /// This method is an attempt at a straight interpretation of the supplied smoothing algorithm.  
        /// This method only smooths an "x by x" area
        /// 
        /// 1. For each grid point "p" on the input grid,
        /// 2. 	If the value for "p" is not a null value,
        /// 3. 		Look at square centered on "p" with side dimensions xRadius by yRadius,
        /// 4. 		Average the non-null values over this square. Set the value of "p” to the average.
        /// </summary>

        public static Grid CloneAndSmoothXByX(this Grid sourceGrid, bool enabled, double xRadius__m, double yRadius__m)
        {
            // The clone is replaced by a full copy when the source is sparse, so every cell exists
            // as a point and the raster below has no gaps to index around.
            var outputGrid = GridCloner.Clone(sourceGrid);

            if (sourceGrid.GridTypeFull == false)
            { 
                outputGrid = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(sourceGrid);               
            }

            // When disabled the grid is still returned as a full clone with its value bounds
            // refreshed, never as the source itself.
            if (enabled)
            {
                // Convert grid into an easy-to-use array
                var tempGrid = GridToGridRasterConverter.MakeGridRaster(outputGrid);


                double xResolution = outputGrid.XResolution;
                double yResolution = outputGrid.YResolution;

                // Iterate over all points for which there is a data value stored
                foreach (GridPoint p in outputGrid.Points)
                {
                    // If the data value is a real data value
                    if (GridNullValues.IsNullValueForThisGrid(outputGrid, p.Value) == false)
                    {
                        // The half-width in cells is radius times resolution divided by four,
                        // rounded and made non-negative. Example: radius 20 and resolution 2 give
                        // 20*2/4 = 10 cells each side.
                        int x0 = p.XPos - (int)Math.Abs(Math.Round(xRadius__m*xResolution/2.0/2.0));
                        int x1 = p.XPos + (int)Math.Abs(Math.Round(xRadius__m * xResolution / 2.0 / 2.0));
                        int y0 = p.YPos - (int)Math.Abs(Math.Round(yRadius__m * yResolution / 2.0 / 2.0));
                        int y1 = p.YPos + (int)Math.Abs(Math.Round(yRadius__m * yResolution / 2.0 / 2.0));

                        // The window is clipped to the grid, so edge points average over a smaller
                        // square.
                        if (x0 < 0) { x0 = 0; };
                        if (y0 < 0) { y0 = 0; };
                        if (x1 > (outputGrid.XCols - 1)) { x1 = (outputGrid.XCols - 1); };
                        if (y1 > (outputGrid.YRows - 1)) { y1 = (outputGrid.YRows - 1); };

                        // Compute average over neighboring points
                        double total = 0.0;
                        double pointCount = 0.0;
                        for (int x = x0; x <= x1; x++)
                        {
                            for (int y = y0; y <= y1; y++)
                            {
                                var observedValue = tempGrid[x, y];
                                if (GridNullValues.IsNullValueForThisGrid(outputGrid, observedValue) == false)
                                {
                                    total += observedValue;
                                    pointCount++;
                                }
                            }
                        }

                        // Assign the average back to the current point
                        p.Value = total/ pointCount;
                    }  // End of if a nonnull value                   
                } // End of foreach
            }

            // Smoothing narrows the value range, so the low and high bounds are recomputed from
            // the new values.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(outputGrid);

            return outputGrid;


        }   // End of method


        /// <summary>
        /// This method is an attempt at a straight interpretation of the supplied smoothing algorithm.  
        /// This method only smooths an "x by x" area.  
        /// SPECIAL NOTE: This routine only smooths if the CENTRAL POINT p has a non null value AND the corresponding 
        /// value in the masked grid is not a null value.
        /// 
        /// 1. For each grid point "p" on the input grid,
        /// 2. 	If the value for "p" is not a null value and the corresponding value in the masked grid is not a null value
        /// 3. 		Look at square centered on "p" with side dimension xRadius by yRadius,
        /// 4. 		Average the non-null values over this square. Set the value of "p” to the average.
        /// </summary>
        public static Grid CloneAndMaskedXByXSmooth(this Grid sourceGrid, bool enabled,  Grid maskGrid, double xRadius__m, double yRadius__m)
        {
            // Smoothing reads from a separate clone, so averages always use unsmoothed values
            // while points are written into outputGrid.
            var outputGrid = GridCloner.Clone(sourceGrid);


            var sourceGridConvertedAndMaybeFixed = GridCloner.Clone(sourceGrid);

            if (enabled)
            { 

                // The sparse-to-full conversion happens only when enabled; when disabled the clone
                // keeps the source's sparse layout.
                if (sourceGrid.GridTypeFull == false)
                {
                    outputGrid = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(sourceGrid);
                    sourceGridConvertedAndMaybeFixed = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(sourceGrid);
                }


                // The overlap check needs the full output grid, so it must come after the
                // conversion above.
                if (GridOverlapDetector.OverlapsWith(outputGrid, maskGrid) == false)
                {
                    throw new Exception("Warning: Two grids do not overlap. Original grid is " +
                        outputGrid.Xlo.ToString() + "," + outputGrid.Ylo.ToString() + " to " + outputGrid.Xhi.ToString() + "," + outputGrid.Yhi.ToString() + "\n" +
                        "and masking grid is\n" +
                        maskGrid.Xlo.ToString() + "," + maskGrid.Ylo.ToString() + " to " + maskGrid.Xhi.ToString() + "," + maskGrid.Yhi.ToString()
                        );
                }



                // Convert grids into 2D arrays; the mask array references original points, the working array a separate copy
                var maskGrid2D = GridPoint2DCollectionFactory.Make2DPointArrayByReferenceFromGridParallel(maskGrid);
                var workingGrid2D = GridPoint2DCollectionFactory.Make2DPointArrayByReferenceFromGridParallel(GridCloner.Clone(sourceGridConvertedAndMaybeFixed));


                // Erase all grid points from outputGrid, because we'll be adding new ones below
                outputGrid.Points = new List<GridPoint>();

                // Iterate over all points for which there is a data value stored in the source/original grid
                foreach (GridPoint p in sourceGridConvertedAndMaybeFixed.Points)
                {
                    // If the data value is a real data value
                    if (p.Value != sourceGridConvertedAndMaybeFixed.NullValueFloat)
                    {
                        // These are the mask points that cover p; when the list is empty, nothing
                        // in the mask covers this location.
                        var neighbourList = CropRecordsPCL.GIS.SurferGrid.ThematicRanges.GridCoordinateCalculators.FindPointIn2DArray(p, maskGrid, maskGrid2D);

                        if (neighbourList.Count == 0)
                        {
                            // No points in other grid cover this one, so don't change, because void.
                            outputGrid.Points.Add(p);                           
                            continue;
                        }


                        // The value stays unsmoothed where every covering mask point is null.
                        if (areAllOfTheListedPointsNullValues(neighbourList, maskGrid) == true)
                        {
                            p.Value = p.Value;
                            outputGrid.Points.Add(p);
                            continue;
                        }

                        // The window width uses the same quarter-radius-times-resolution rule as
                        // CloneAndSmoothXByX.
                        int x0 = p.XPos - (int)Math.Abs(Math.Round(xRadius__m * sourceGridConvertedAndMaybeFixed.XResolution / 2.0 / 2.0));
                        int x1 = p.XPos + (int)Math.Abs(Math.Round(xRadius__m * sourceGridConvertedAndMaybeFixed.XResolution / 2.0 / 2.0));
                        int y0 = p.YPos - (int)Math.Abs(Math.Round(yRadius__m * sourceGridConvertedAndMaybeFixed.YResolution / 2.0 / 2.0));
                        int y1 = p.YPos + (int)Math.Abs(Math.Round(yRadius__m * sourceGridConvertedAndMaybeFixed.YResolution / 2.0 / 2.0));

                        if (x0 < 0) { x0 = 0; };
                        if (y0 < 0) { y0 = 0; };
                        if (x1 > (sourceGridConvertedAndMaybeFixed.XCols - 1)) { x1 = (sourceGridConvertedAndMaybeFixed.XCols - 1); };
                        if (y1 > (sourceGridConvertedAndMaybeFixed.YRows - 1)) { y1 = (sourceGridConvertedAndMaybeFixed.YRows - 1); };

                        // Compute average over neighboring points
                        double total = 0.0;
                        double pointCount = 0.0;
                        for (int x = x0; x <= x1; x++)
                        {
                            for (int y = y0; y <= y1; y++)
                            {
                                var observedValue = workingGrid2D[x, y];
                                if (observedValue.Value != sourceGridConvertedAndMaybeFixed.NullValueFloat)
                                {
                                    total += observedValue.Value;
                                    pointCount++;
                                }
                            }
                        }

                        // Assign the average back to the current point
                        if(pointCount == 0)
                        {
                            p.Value = sourceGridConvertedAndMaybeFixed.NullValueFloat;
                            outputGrid.Points.Add(p);
                            continue;
                        } else
                        {
                            p.Value = total / pointCount;
                            outputGrid.Points.Add(p);
                            continue;                        
                        }

                    }  // End of if a nonnull value
                    else
                    {
                        outputGrid.Points.Add(p);
                        continue;
                    }
                } // End of foreach
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(outputGrid);

            return outputGrid;

        }   // End of method

        /// <summary>
        /// An empty list returns true, though the caller handles that case earlier.
        /// </summary>
        private static bool areAllOfTheListedPointsNullValues(List<GridPoint> listPoints, Grid maskedGrid)
        {

            foreach (var gridPt in listPoints)
            {
                if (gridPt.Value != maskedGrid.NullValueFloat)
                {
                    return false;
                }
            }

            return true;
        }
    }   // End of class
}   // End of namespace

/*
 * Overlays or merges a mask grid onto a copy of an original grid, point by point. For each
 * original point, the mask cell containing its coordinates is found in a 2D lookup table built
 * from the mask, the non-null mask values there are averaged, and the average either replaces the
 * original value ("overlay") or is blended with it by percentage weights ("merge"). OverlayOrMerge
 * splits the clone's point list into one contiguous range per logical processor and runs a task
 * per range; OverlayOrMergeGridOntoAnother runs a single range and uses external lookup helpers.
 * Both refresh the low and high values after all tasks finish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsSwatMapsVectorized;
using RenraTec.GIS.SurferGrid;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    [SRDISingleton]
    public class GridOverlayer
    {
        /// <summary>
        /// Receives the error texts; every use goes through ?. so a null logger is tolerated.
        /// </summary>
        private ILogger<GridOverlayer> _log;

        public GridOverlayer(ILogger<GridOverlayer> logger)
        {
            _log = logger;
        }

        /// <summary>
        /// Unlike OverlayOrMergeGridOntoAnother, grids that do not overlap only produce a warning
        /// in the returned tuple; processing still runs, and each point with no mask cell is nulled
        /// or left alone depending on twoLayerMerge.
        /// </summary>
        public (Grid gridOut, string warningMessage) OverlayOrMerge(Grid originalGrid, Grid gridMaskIn, bool overlayNullValuesInOriginal,
                                        string overlayOrMergeOperation, double originalWeight, double maskWeight, bool twoLayerMerge
                        , ProcessorInformation processorInformation)
        {
            var gOut = GridCloner.Clone(originalGrid);
            var warningMessage = "";
            if (!originalGrid.OverlapsWith(gridMaskIn))
            {
                warningMessage = "Warning: Two grids do not overlap. Original grid is " + 
                    originalGrid.Xlo + "," + originalGrid.Ylo + " to " + originalGrid.Xhi  + "," + originalGrid.Yhi + 
                    "\nand masking grid is\n" + gridMaskIn.Xlo + "," + gridMaskIn.Ylo + " to " + gridMaskIn.Xhi + ", " + gridMaskIn.Yhi ;
            }

            var gridMask = gridMaskIn;
            // A sparse mask is expanded so the lookup table has a point at every column and row.
            if (!gridMask.GridTypeFull)
                gridMask = gridMaskIn.CloneAndConvertSparseGridToFull();
            var numLogicalProcessors = processorInformation.NumLogicalProcessors;
            var stopwatch2 = System.Diagnostics.Stopwatch.StartNew();
            // The table is built once and is only read by the tasks.
            var lookupTableOfMaskGrid = Make2DPointArrayFromGridParallel(gridMask);
            var tasks2 = new List<Task>();
            // One task per logical processor; task n gets the n-th chunk of the clone's points.
            for (int xParallel = 1; xParallel <= numLogicalProcessors; xParallel++)
            {
                if (xParallel <= numLogicalProcessors)
                {

                    //globally scoped, but fixed before calling the thread - hence the redundancy here.
                    //otherwise xParallel gets modified before the thread can even initialize
                    var xParallelCopy = 0;
                    xParallelCopy = xParallel;
                    // Every task receives the same clone, mask and table; only its chunk number
                    // differs.
                    var task = Task.Factory.StartNew(() => this.OverlayOrMerge(gOut, gridMask, xParallelCopy,
                                        numLogicalProcessors, overlayNullValuesInOriginal, lookupTableOfMaskGrid,
                            overlayOrMergeOperation, originalWeight, maskWeight, twoLayerMerge));
                    tasks2.Add(task);
                }
            }
            // All chunks must finish before the low and high values are recomputed from the
            // updated points.
            Task.WaitAll(tasks2.ToArray());
            stopwatch2.Stop();
            var t5 = stopwatch2.ElapsedMilliseconds;
            gOut.UpdateValueLowAndValueHigh();
            // warningMessage stays empty when the grids overlap.
            return (gOut, warningMessage);
        }
        /// <summary>
        /// Processes one contiguous range of originalGrid.Points in place. The ranges for different
        /// threadNum values never share an index, so no two tasks write the same list position.
        /// </summary>
        private void OverlayOrMerge(Grid originalGrid, Grid maskGrid, int threadNum, int numLogicalProcessors,
                bool overlayNullValuesInOriginal, GridPoint[,] lookupTable, string overlayOrMergeOperation, double originalWeight, double
                maskWeight, bool twoLayerMergeOnly)
        {
            int totalCountOfPoints = originalGrid.Points.Count();
            // For example, 10 points on 4 processors give a chunk size of 2: threads 1 to 3 take
            // indices 0-1, 2-3 and 4-5, and thread 4 takes 6-9, because the last thread also takes
            // the remainder.
            int chunkSize = totalCountOfPoints / numLogicalProcessors;
            int start = (threadNum - 1) * chunkSize;
            int end = 0;

            // Weights are percentages, so 70 becomes 0.7; they are not normalised, so weights that
            // do not sum to 100 scale the merged value.
            var weightOriginalMergeLayer = originalWeight * .01;
            var weightMaskMergeLayer = maskWeight * .01;

            if (threadNum == numLogicalProcessors)
            {
                end = totalCountOfPoints - 1;
            }
            else
            {
                end = threadNum * chunkSize - 1;
            }

            int coordCount = 0;
            int overlapCount = 0;
            int doNotProcessCount = 0;
            int actualOverlayOrMergeCount = 0;
            int originalGridMaskNotPresentCount = 0;

            for (int i = start; i <= end; i++)
            {
                var originalGridP = originalGrid.Points[i];
                coordCount++;

                // Null originals are kept as they are unless overlayNullValuesInOriginal asks for
                // them to be filled from the mask as well.
                if (originalGridP.Value == originalGrid.NullValueFloat && !overlayNullValuesInOriginal)
                {
                    doNotProcessCount++;
                    continue;
                }
                overlapCount++;
                // Returns at most one mask point: the cell nearest the point's coordinates, and
                // only if the point lies inside that cell's extent.
                var myPoints = FindPointIn2DArray(originalGridP, maskGrid, lookupTable);
                if (myPoints.Count() > 0)
                {
                    // This is NaN when every returned mask value is null; the original value is
                    // then untouched, except in a merge with twoLayerMerge set, which nulls it.
                    var wa = CalcWAMergeOrOverlay(originalGridP, myPoints, maskGrid);
                    if (overlayOrMergeOperation == "overlay")
                    {
                        if (!double.IsNaN(wa))
                        {
                            actualOverlayOrMergeCount++;
                            originalGridP.Value = wa;
                        }
                    } else if (overlayOrMergeOperation == "merge")
                    {
                        if (!double.IsNaN(wa))
                        {
                            actualOverlayOrMergeCount++;
                            // Weighted merge, e.g. original 10 at 0.7 and mask 20 at 0.3 gives 13;
                            // a null original value takes the mask average.
                            originalGridP.Value = originalGridP.Value == originalGrid.NullValueFloat
                                ? wa
                                : originalGridP.Value * weightOriginalMergeLayer + wa * weightMaskMergeLayer;
                        }
                        else if (twoLayerMergeOnly)
                        {
                            originalGridP.Value = originalGrid.NullValueFloat;
                        }
                    }
                    else
                    {
                        // The operation string is only checked once a point has found a mask cell.
                        var textOut = "SWAT MAPS ERROR: OverlayOrMerge: The operation on MergeOrOverlay is not correct. Should be 'merge' or 'overlay'.";
                        _log?.LogError(textOut);
                        throw new System.Exception(textOut);
                    }
                }
                else //can't overlay here, set the point to null value
                {
                    // With twoLayerMerge set, points outside the mask become null; otherwise they
                    // keep their original value.
                    if (twoLayerMergeOnly)
                    {
                        originalGridP.Value = originalGrid.NullValueFloat;
                    }
                    else
                    {
                        originalGridMaskNotPresentCount++;
                    }
                }

            }
        }
        /// <summary>
        /// Builds a [column, row] table of clones of a grid's points, placed by each point's XPos
        /// and YPos, and checks the orientation that the index arithmetic in FindPointIn2DArray
        /// relies on.
        /// </summary>
        private GridPoint[,] Make2DPointArrayFromGridParallel(Grid g2)
        {
            if (g2 == null)
            {
                var textOut = "SWAT MAPS ERROR: Make2DPointArrayFromGridParallel: You need to supply a grid.";
                _log?.LogError(textOut);
                throw new System.Exception(textOut);
            }
            Grid g;
            // A sparse grid is expanded first so that every cell of the table is filled.
            if (g2.GridTypeFull)
            {
                g = g2;
            }
            else
            {
                g = g2.CloneAndConvertSparseGridToFull();
            }
            var lookupTable = new GridPoint[g.XCols, g.YRows];
            int numAdded = 0;

            Parallel.ForEach(g.Points, pL =>
            {
                var gridPointClone = pL.Clone();
                lookupTable[pL.XPos, pL.YPos] = gridPointClone;
                numAdded++;
            });
            var zerozero = lookupTable[0, 0];
            var maxmax = lookupTable[g.XCols - 1, g.YRows - 1];
            // X must grow from cell [0,0] to the last cell, and Y must fall, so columns run west
            // to east and rows run north to south.
            if (!(zerozero.X < maxmax.X))
            {
                var textOut = "SWAT MAPS ERROR: Make2DPointArrayFromGridParallel: The grid supplied is not formatted correctly in X direction - zerozero (" + zerozero.X.ToString() + ") is not less than maxmax (" + maxmax.X.ToString() + ").";
                _log?.LogError(textOut);
                throw new System.Exception(textOut);
            }
            if (!(zerozero.Y > maxmax.Y))
            {
                var textOut = "SWAT MAPS ERROR: Make2DPointArrayFromGridParallel: The grid supplied is not formatted correctly in Y direction - zerozero (" + zerozero.Y.ToString() + ") is not more than maxmax (" + maxmax.Y.ToString() + ").";
                _log?.LogError(textOut);
                throw new System.Exception(textOut);
            }

            return lookupTable;
        }
        /// <summary>
        /// Mean of the non-null values in myPoints. When every value is null this is 0.0 / 0.0,
        /// which is NaN, and the callers test for NaN rather than for a count.
        /// </summary>
        private double CalcWAMergeOrOverlay(GridPoint p, List<GridPoint> myPoints, Grid g)
        {
            var runningTotal = 0.0;
            var overallValue = 0.0;
            var total = myPoints.Count();
            foreach (GridPoint q in myPoints)
            {
                if (q.Value != g.NullValueFloat)
                {
                    runningTotal += q.Value;
                    overallValue += 1.0;
                }
            }
            return runningTotal / overallValue;
        }
        /// <summary>
        /// Finds the lookup index by rounding the distance from cell [0,0] divided by the mask
        /// resolution, then confirms the hit. For example, a first cell at X 1000, an XResolution
        /// of 10 and a point at X 1043 give round(4.3) = 4.
        /// </summary>
        private List<GridPoint> FindPointIn2DArray(GridPoint p, Grid g, GridPoint[,] lookupTable)
        {
            var localGridPoints = new List<GridPoint>();
            var upperBoundXIndex = lookupTable.GetLength(0);
            var upperBoundYIndex = lookupTable.GetLength(1);
            var firstPoint = lookupTable[0, 0];
            var lastPoint = lookupTable[upperBoundXIndex - 1, upperBoundYIndex - 1];
            var newPointX = p.X;
            var newPointY = p.Y;
            var firstPointX = firstPoint.X;
            var lastPointX = lastPoint.X;
            var firstPointY = firstPoint.Y;
            var lastPointY = lastPoint.Y;
            var newPointXDist = newPointX - firstPointX;
            // Y is measured downward from the first cell's Y, matching rows that run north to
            // south.
            var newPointYDist = firstPointY - newPointY;
            int xPointIndice = 0;
            int yPointIndice = 0;
            xPointIndice =
                Convert.ToInt32(Math.Round(Math.Abs(newPointXDist / g.XResolution)));
            yPointIndice =
                Convert.ToInt32(Math.Round(Math.Abs(newPointYDist / g.YResolution)));
            // An index past the end of the table means the point lies beyond the mask, so the list
            // is returned empty.
            if (yPointIndice >= upperBoundYIndex)
                return localGridPoints;
            if (xPointIndice >= upperBoundXIndex)
                return localGridPoints;
            var v = lookupTable[xPointIndice, yPointIndice];
            // The candidate cell spans its centre plus and minus its radii, so a point that rounds
            // to a cell but lies outside it is rejected.
            var vXLo = v.X - Math.Abs(v.XRadius);
            var vXHi = v.X + Math.Abs(v.XRadius);
            var vYLo = v.Y - Math.Abs(v.YRadius);
            var vYHi = v.Y + Math.Abs(v.YRadius);
            if (IsPointWithinBounds(vXLo, vXHi, vYLo, vYHi,
                                                newPointX, newPointY))
            {
                localGridPoints.Add(v);
            }
            return localGridPoints;
        }
        /// <summary>
        /// Inclusive box test; a point on a cell edge counts as inside.
        /// </summary>
        private bool IsPointWithinBounds(double origXLo, double origXHi, double origYLo, double origYHi,
                                    double newX, double newY)
        {
            return (origXLo <= newX && newX <= origXHi &&
                          origYLo <= newY && newY <= origYHi);
        }

        /// <summary>
        /// Returns an unchanged clone when disabled; when enabled, it throws if the grids do not
        /// overlap and otherwise processes every point in one task.
        /// </summary>
        public Grid OverlayOrMergeGridOntoAnother(Grid originalGrid, Grid gridMaskIn, bool enabled, bool overlayNullValuesInOriginal,
                                        string overlayOrMergeOperation, double originalWeight, double maskWeight, bool twoLayerMerge)
        {
            var gOut = GridCloner.Clone(originalGrid);
            if (enabled)
            {
                if (!originalGrid.OverlapsWith(gridMaskIn))
                    throw new Exception("Error w4TS29yVV9UPwJnAgg: Two grids do not overlap. Original grid is " +
                        originalGrid.Xlo + "," + originalGrid.Ylo + " to " + originalGrid.Xhi  + "," + originalGrid.Yhi + 
                        "\nand masking grid is\n" + gridMaskIn.Xlo + "," + gridMaskIn.Ylo + " to " + gridMaskIn.Xhi + "," + gridMaskIn.Yhi );
                Grid gridMask = gridMaskIn;
                if (!gridMask.GridTypeFull)
                    gridMask = gridMaskIn.CloneAndConvertSparseGridToFull();
                // Fixed at one, so the loop starts a single task covering all points, from index 0
                // to the last.
                int numLogicalProcessors = 1;
                // Builds a GridPoint2DCollection through GridPoint2DCollectionFactory rather than
                // the private array builder, because that is the lookup type OverlayOrMerge2
                // takes.
                var lookupTableOfMaskGrid = GridPoint2DCollectionFactory.Make2DPointArrayByCloneFromGridParallel2(gridMask);
                var tasks2 = new List<Task>();
                for (int xParallel = 1; xParallel <= numLogicalProcessors; xParallel++)
                {
                    if (xParallel <= numLogicalProcessors)
                    {

                        //globally scoped, but fixed before calling the thread - hence the redundancy here.
                        //otherwise xParallel gets modified before the thread can even initialize
                        var xParallelCopy = 0;
                        xParallelCopy = xParallel;
                        var task = Task.Factory.StartNew(() => this.OverlayOrMerge2(gOut, gridMask, xParallelCopy,
                                            numLogicalProcessors, overlayNullValuesInOriginal, lookupTableOfMaskGrid,
                                            overlayOrMergeOperation, originalWeight, maskWeight, twoLayerMerge));
                        tasks2.Add(task);
                    }
                }
                Task.WaitAll(tasks2.ToArray());
                gOut.UpdateValueLowAndValueHigh();
            }
            return gOut;
        }
        /// <summary>
        /// Applies the same per-point rules as OverlayOrMerge, but the mask cell is found by
        /// GridCoordinateCalculators.FindPointIn2DArray on a GridPoint2DCollection.
        /// </summary>
        private void OverlayOrMerge2(Grid originalGrid, Grid maskGrid, int threadNum, int numLogicalProcessors,
                bool overlayNullValuesInOriginal, GridPoint2DCollection lookupTable, string overlayOrMergeOperation, double originalWeight, double
                maskWeight, bool twoLayerMergeOnly)
        {
            var totalCountOfRows = originalGrid.XCols;
            int totalCountOfPoints = originalGrid.Points.Count();
            int chunkSize = totalCountOfPoints / numLogicalProcessors;
            int start = (threadNum - 1) * chunkSize;
            int end = 0;

            var weightOriginalMergeLayer = originalWeight * .01;
            var weightMaskMergeLayer = maskWeight * .01;

            if (threadNum == numLogicalProcessors)
            {
                end = totalCountOfPoints - 1;
            }
            else
            {
                end = threadNum * chunkSize - 1;
            }

            int coordCount = 0;
            int overlapCount = 0;
            int doNotProcessCount = 0;
            int actualOverlayOrMergeCount = 0;
            int originalGridMaskNotPresentCount = 0;

            for (int i = start; i <= end; i++)
            {
                var originalGridP = originalGrid.Points[i];
                coordCount++;

                // Skipped null originals are never searched for in the mask.
                if (originalGridP.Value == originalGrid.NullValueFloat && !overlayNullValuesInOriginal)
                {
                    doNotProcessCount++;
                    continue;
                }
                overlapCount++;
                var myPoints = CropRecordsPCL.GIS.SurferGrid.ThematicRanges.GridCoordinateCalculators.FindPointIn2DArray(originalGridP, maskGrid, lookupTable);
                if (myPoints.Count() > 0)
                {
                    var wa = CalcWAMergeOrOverlay(originalGridP, myPoints, maskGrid);
                    if (overlayOrMergeOperation == "overlay")
                    {
                        if (!double.IsNaN(wa))
                        {
                            actualOverlayOrMergeCount++;
                            originalGridP.Value = wa;
                        }
                    } else if (overlayOrMergeOperation == "merge")
                    {
                        if (!double.IsNaN(wa))
                        {
                            actualOverlayOrMergeCount++;
                            // Weights are percentages applied to the original and the mask
                            // average; a null original value takes the mask average.
                            originalGridP.Value = originalGridP.Value == originalGrid.NullValueFloat
                                ? wa
                                : originalGridP.Value * weightOriginalMergeLayer + wa * weightMaskMergeLayer;
                        }
                        else if (twoLayerMergeOnly)
                        {
                            originalGridP.Value = originalGrid.NullValueFloat;
                        }
                    }
                    else
                    {
                        var textOut = "SWAT MAPS ERROR: OverlayOrMerge: The operation on MergeOrOverlay is not correct. Should be 'merge' or 'overlay'.";
                        _log?.LogError(textOut);
                        throw new System.Exception(textOut);
                    }
                }
                else //can't overlay here, set the point to null value
                {
                    // Here too, a point without a mask cell is nulled only for a two-layer merge.
                    if (twoLayerMergeOnly)
                    {
                        originalGridP.Value = originalGrid.NullValueFloat;
                    }
                    else
                    {
                        originalGridMaskNotPresentCount++;
                    }
                }

            }
        }
    }
}

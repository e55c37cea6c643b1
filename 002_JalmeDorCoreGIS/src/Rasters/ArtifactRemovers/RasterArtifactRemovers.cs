/*
 * Generic raster clean-up passes. AbsorbCellIslands and ConsolidateCellRegions find the connected
 * region at each cell with CellRegionAnalyzer and flood-fill small regions with a neighbouring
 * value. Two ModeFilter overloads replace cells with the most frequent value in a square window.
 * The region passes screen regions on a snapshot copy but re-analyse and fill the raster passed
 * in. ModeFilter reads only its input and writes a separate result, so no window sees a change
 * made earlier in the same pass.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using LandMapRLibrary;
using SkiaSharp;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Rasters.Processing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace JalmeDor.Core.GIS.Rasters.ArtifactRemovers
{
    public static class RasterArtifactRemovers
    {
        /// <summary>
        /// Merges each small region into the single value that surrounds it. A region bordered by
        /// more than one distinct value keeps its own value.
        /// </summary>
        public static void AbsorbCellIslands<T>(Raster<T> raster, 
                                                int cellSquareRemovalSize,
                                                T maskValue) where T : IEquatable<T>
        {
            // ToArray gives an independent copy, so the size screen below judges regions as they
            // were before any fill in this pass.
            Raster<T> rasterClone = new Raster<T>(raster.Cells.ToArray(), raster.Width, raster.Height);
            for (int y = 0; y < raster.Height; y++)
            {
                for (int x = 0; x < raster.Width; x++)
                {
                    Point cellLocation = new Point(x, y);
                    CellRegionAnalyzer.CellRegionAnalysisResult<T> region = CellRegionAnalyzer.AnalyzeCellRegion<T>(cellLocation, rasterClone, maskValue, true);
                    if (region.CellIDs.Count > 0)
                    {
                        //Don't remove large detected islands that toch the edges off the scan area
                        if (region.Bounds.Max.X - region.Bounds.Min.X > 1)
                        {
                            if (region.Bounds.Max.Y - region.Bounds.Min.Y > 1)
                            {
                                // Only a region wider and taller than one step can be skipped, so
                                // thin regions always reach the fill test whatever their length.
                                // With size 2 the limit is 1: every region spanning more than one
                                // step both ways is skipped, while a 6 by 2 cell strip (extents 5
                                // and 1) goes on.
                                if (region.Bounds.Max.X - region.Bounds.Min.X > cellSquareRemovalSize - 1) { continue; }
                                if (region.Bounds.Max.Y - region.Bounds.Min.Y > cellSquareRemovalSize - 1) { continue; }
                            }
                        }

                        T originalCellValue = raster.Cells[(y * raster.Width) + x];
                        // Re-analysed on the live raster, whose earlier fills may have grown or
                        // merged the region.
                        region = CellRegionAnalyzer.AnalyzeCellRegion<T>(cellLocation, raster, maskValue, true);
                        int scanAreaWidth = region.Bounds.Max.X - region.Bounds.Min.X;
                        int scanAreaHeight = region.Bounds.Max.Y - region.Bounds.Min.Y;
                        if (region.NeighborValuesDistribution.Keys.Count == 1 && region.CellIDs.Count > 0)
                        {
                            // Takes the sole neighbour value when the region is thin or fits the
                            // size both ways. With size 4, a 3 by 3 block (extents 2 and 2)
                            // qualifies; anything else is refilled with the cell's original value.
                            if (scanAreaWidth <= 1 || scanAreaHeight <= 1 || (scanAreaWidth <= cellSquareRemovalSize - 1 && scanAreaHeight <= cellSquareRemovalSize - 1))
                            {
                                CellRegionFiller.FloodFillRegion(cellLocation, raster, region.NeighborValuesDistribution.First().Key);
                            }
                            else
                            {
                                CellRegionFiller.FloodFillRegion(cellLocation, raster, originalCellValue);
                            }
                        }
                        else
                        {
                            CellRegionFiller.FloodFillRegion(cellLocation, raster, originalCellValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like AbsorbCellIslands, but a small region may take any neighbour value that its
        /// own value accepts through IsCompatibleWith. A region bordered by several values can
        /// therefore still merge.
        /// </summary>
        public static void ConsolidateCellRegions<T>(Raster<T> raster,
                                                     int cellSquareRemovalSize,
                                                     T maskValue) where T : IEquatable<T>, ICompatible<T>
        {
            Raster<T> rasterClone = new Raster<T>(raster.Cells.ToArray(), raster.Width, raster.Height);
            for (int y = 0; y < raster.Height; y++)
            {
                for (int x = 0; x < raster.Width; x++)
                {
                    Point cellLocation = new Point(x, y);
                    CellRegionAnalyzer.CellRegionAnalysisResult<T> analysisResult = CellRegionAnalyzer.AnalyzeCellRegion<T>(cellLocation, rasterClone, maskValue, true);
                    if (analysisResult.CellIDs.Count > 0)
                    {
                        //Don't remove large detected islands that toch the edges off the scan area
                        if (analysisResult.Bounds.Max.X - analysisResult.Bounds.Min.X > 1)
                        {
                            if (analysisResult.Bounds.Max.Y - analysisResult.Bounds.Min.Y > 1)
                            {
                                if (analysisResult.Bounds.Max.X - analysisResult.Bounds.Min.X > cellSquareRemovalSize - 1) { continue; }
                                if (analysisResult.Bounds.Max.Y - analysisResult.Bounds.Min.Y > cellSquareRemovalSize - 1) { continue; }
                            }
                        }
                        T originalCellValue = raster.Cells[(y * raster.Width) + x];
                        analysisResult = CellRegionAnalyzer.AnalyzeCellRegion<T>(cellLocation, raster, maskValue, true);
                        int scanAreaWidth = analysisResult.Bounds.Max.X - analysisResult.Bounds.Min.X;
                        int scanAreaHeight = analysisResult.Bounds.Max.Y - analysisResult.Bounds.Min.Y;

                        // Compatibility is judged from the cell's value before this step's fills.
                        // A region with no compatible neighbour keeps that value.
                        List<T> compatibleNeigborValues = analysisResult.NeighborValuesDistribution.Keys.Where(neighbor => originalCellValue.IsCompatibleWith(neighbor)).ToList();

                        if (compatibleNeigborValues.Count > 0 && analysisResult.CellIDs.Count > 0)
                        {
                            //Only remove islands if they are smaller than the cell size
                            if (scanAreaWidth <= 1 || scanAreaHeight <= 1 || (scanAreaWidth <= cellSquareRemovalSize - 1 && scanAreaHeight <= cellSquareRemovalSize - 1))
                            {
                                // Picks the compatible neighbour that borders the region most
                                // often. OrderByDescending is stable, so a tie goes to the value
                                // listed first in NeighborValuesDistribution.
                                T replacementValue = compatibleNeigborValues.OrderByDescending(neighbor => analysisResult.NeighborValuesDistribution[neighbor]).First();
                                CellRegionFiller.FloodFillRegion(cellLocation, raster, replacementValue);
                            }
                            else
                            {
                                //Not a disolvable cell region
                                CellRegionFiller.FloodFillRegion(cellLocation, raster, originalCellValue);
                            }
                        }
                        else
                        {
                            //Not a disolvable cell region
                            CellRegionFiller.FloodFillRegion(cellLocation, raster, originalCellValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a filtered copy and the number of cells changed. The window spans -radius to
        /// +radius with radius windowSize / 2, so sizes 2 and 3 both give 3 by 3 and size 4 gives 5
        /// by 5. Windows are clipped at the edges, so a corner cell in a 3 by 3 pass sees 4 cells.
        /// </summary>
        public static (Raster<T> result, int changes) ModeFilter<T>(Raster<T> input, int windowSize = 3, Func<T, T, bool>? shouldReplaceBasedOnValue = null) where T : IEquatable<T>
        {
            Raster<T> result = input.Clone();
            int radius = windowSize / 2;
            Dictionary<T, int> counts = new Dictionary<T, int>();
            int changes = 0;

            for (int y = 0; y < result.Height; y++)
            {
                for (int x = 0; x < result.Width; x++)
                {
                    counts.Clear();

                    // Gather counts of T in the window
                    for (int dy = -radius; dy <= radius; dy++)
                    {
                        int yy = y + dy;
                        if (yy < 0 || yy >= input.Height) { continue; }

                        for (int dx = -radius; dx <= radius; dx++)
                        {
                            int xx = x + dx;
                            if (xx < 0 || xx >= input.Width) { continue; }

                            // Counts come from input only, so values already changed in result
                            // never feed later windows.
                            T v = input.Cells[yy * input.Width + xx];
                            counts[v] = counts.GetValueOrDefault(v) + 1;
                        }
                    }

                    // Rank the values in the kernel by frequency
                    List<KeyValuePair<T, int>> rankedValues = counts.OrderByDescending(kv => kv.Value).ToList();
                    // Equal counts stay in the dictionary's enumeration order, since
                    // OrderByDescending is stable.
                    T mode = rankedValues[0].Key;
                    // With one distinct value, default stands in for the runner-up and the
                    // predicate is skipped. The cell then already equals the mode, so nothing
                    // changes.
                    T runnerUp = rankedValues.Count > 1 ? rankedValues[1].Key : default!;

                    bool shouldReplace = true;
                    if (shouldReplaceBasedOnValue != null && rankedValues.Count > 1)
                    {
                        // The predicate gets the mode and the runner-up, not the cell's value.
                        // With (a, b) => Math.Abs(a - b) > 2, a mode of 10 with runner-up 11
                        // leaves the cell alone, while 10 and 14 allow replacement.
                        shouldReplace = shouldReplaceBasedOnValue(mode, runnerUp);
                    }

                    int index = (y * result.Width) + x;
                    if (shouldReplace && result.Cells[index].Equals(mode) == false)
                    {
                        result.Cells[index] = mode;
                        changes++;
                    }
                }
            }

            return (result, changes);
        }

        /// <summary>
        /// Same window scan with no predicate: every cell that differs from its window's mode is
        /// replaced.
        /// </summary>
        public static (Raster<T> result, int changes) ModeFilter<T>(Raster<T> input, int windowSize = 3) where T : IEquatable<T>
        {
            Raster<T> result = input.Clone();
            int radius = windowSize / 2;
            Dictionary<T, int> counts = new Dictionary<T, int>();
            int changes = 0;

            for (int y = 0; y < result.Height; y++)
            {
                for (int x = 0; x < result.Width; x++)
                {
                    counts.Clear();

                    // Gather counts of T in the window
                    for (int dy = -radius; dy <= radius; dy++)
                    {
                        int yy = y + dy;
                        if (yy < 0 || yy >= input.Height) { continue; }

                        for (int dx = -radius; dx <= radius; dx++)
                        {
                            int xx = x + dx;
                            if (xx < 0 || xx >= input.Width) { continue; }

                            T v = input.Cells[yy * input.Width + xx];
                            counts[v] = counts.GetValueOrDefault(v) + 1;
                        }
                    }

                    // Find the key of the most frequent cell in the kernl
                    T mode = counts.OrderByDescending(kv => kv.Value).First().Key;
                    if (result.Cells[(y * result.Width) + x].Equals(mode) == false)
                    {
                        result.Cells[(y * result.Width) + x] = mode;
                        changes++;
                    }
                }
            }

            return (result, changes);
        }
    }
}

/*
 * Smooths a grid's float values with chains of filters from RasterArtifactRemovers, passing 999 as
 * the mask value. Mode filters replace cells with the most common value around them, then small
 * regions are absorbed into their surroundings. RemoveLandMapRArtifacts runs the most aggressive
 * chain. The other two chains filter only where the leading and second values in a window differ
 * by more than 2.
 */
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Models.Rasters;
using CropRecordsPCL.TD;
using JalmeDor.Core.GIS.Rasters.Processing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace JalmeDor.Core.GIS.Rasters.ArtifactRemovers
{
    public static class LandMapRArtifactRemover
    {
        public static void RemoveLandMapRArtifacts(GrdFile grdFile)
        {
            FloatMap map = grdFile.Map;
            float[] cells = map.GetMapValues();
            Raster<float> raster = new Raster<float>(cells, map.Width, map.Height);

            raster = BestDestructiveRemoveArtifacts(raster, 999);
            // The chain ends on a raster returned by ModeFilter, so its cells are copied back into
            // the array read from the map.
            Array.Copy(raster.Cells, cells, raster.Cells.Length);
        }


        /// <summary>
        /// Window sizes 4 and 2 give radii 2 and 1, so the passes take the mode of a 5 by 5 window,
        /// then of a 3 by 3 window. Each pass replaces every cell that differs from that mode;
        /// islands are then absorbed with size 2.
        /// </summary>
        private static Raster<float> BestDestructiveRemoveArtifacts(Raster<float> raster, int maskValue)
        {
            (raster, _) = RasterArtifactRemovers.ModeFilter(raster, 4, (a, b) => true);
            (raster, _) = RasterArtifactRemovers.ModeFilter(raster, 2, (a, b) => true);
            RasterArtifactRemovers.AbsorbCellIslands<float>(raster, 2, maskValue);
            return raster;
        }

        /// <summary>
        /// Runs both difference-conditioned filters and absorbs islands, then one unconditional 3
        /// by 3 mode pass, then absorbs again.
        /// </summary>
        private static Raster<float> BestSemiDestructiveRemoveArtifacts(Raster<float> raster, int maskValue)
        {
            (raster, _) = RasterArtifactRemovers.ModeFilter(raster, 2, (a, b) => Math.Abs(a - b) > 2);
            (raster, _) = RasterArtifactRemovers.ModeFilter(raster, 4, (a, b) => Math.Abs(a - b) > 2);
            RasterArtifactRemovers.AbsorbCellIslands<float>(raster, 2, maskValue);
            (raster, _) = RasterArtifactRemovers.ModeFilter(raster, 2, (a, b) => true);
            RasterArtifactRemovers.AbsorbCellIslands<float>(raster, 2, maskValue);
            return raster;
        }

        /// <summary>
        /// Follows the semi-destructive chain, but uses RemoveNarrowPolygons with the same
        /// difference-above-2 rule in place of the unconditional pass.
        /// </summary>
        private static Raster<float> BestNonDestructiveRemoveArtifacts(Raster<float> raster, int maskValue)
        {
            (raster, _) = RasterArtifactRemovers.ModeFilter(raster, 2, (a, b) => Math.Abs(a - b) > 2);
            (raster, _) = RasterArtifactRemovers.ModeFilter(raster, 4, (a, b) => Math.Abs(a - b) > 2);
            RasterArtifactRemovers.AbsorbCellIslands<float>(raster, 2, maskValue);
            RemoveNarrowPolygons<float>(raster, maskValue, (a, b) => Math.Abs(a - b) > 2);
            RasterArtifactRemovers.AbsorbCellIslands<float>(raster, 2, maskValue);
            return raster;
        }


        /// <summary>
        /// Regions are found on a copied snapshot while fills go to the live raster. A region is
        /// narrow when its bounds span at most one step in either direction; Max minus Min of 1
        /// means two cells.
        /// </summary>
        private static void RemoveNarrowPolygons<T>(Raster<T> raster, T maskValue, Func<T, T, bool> shouldReplaceBasedOnValue) where T : IEquatable<T>
        {
            Raster<T> rasterClone = new Raster<T>(raster.Cells.ToArray(), raster.Width, raster.Height);
            for (int y = 0; y < raster.Height; y++)
            {
                for (int x = 0; x < raster.Width; x++)
                {
                    Point cellLocation = new Point(x, y);
                    CellRegionAnalyzer.CellRegionAnalysisResult<T> region = CellRegionAnalyzer.AnalyzeCellRegion<T>(cellLocation, rasterClone, maskValue, true);
                    int regionScanAreaWidth = region.Bounds.Max.X - region.Bounds.Min.X;
                    int regionScanAreaHeight = region.Bounds.Max.Y - region.Bounds.Min.Y;
                    if (region.CellIDs.Count > 0)
                    {
                        if (regionScanAreaWidth <= 1 || regionScanAreaHeight <= 1)
                        {
                            //narrow region polygon
                            T originalCellValue = raster.Cells[(y * raster.Width) + x];
                            // Analysed again on the live raster, since earlier fills in this pass
                            // may have changed the region.
                            CellRegionAnalyzer.CellRegionAnalysisResult<T> narrowRegion = CellRegionAnalyzer.AnalyzeCellRegion<T>(cellLocation, raster, maskValue, true);
                            int narrowRegionScanAreaWidth = narrowRegion.Bounds.Max.X - narrowRegion.Bounds.Min.X;
                            int narrowRegionScanAreaHeight = narrowRegion.Bounds.Max.Y - narrowRegion.Bounds.Min.Y;
                            if (narrowRegion.NeighborValuesDistribution.Keys.Count >= 1 && narrowRegion.CellIDs.Count > 0)
                            {
                                if (narrowRegionScanAreaWidth <= 1 || narrowRegionScanAreaHeight <= 1)
                                {
                                    // Neighbour values are ranked by how often they border the
                                    // region; the most frequent one is the candidate replacement.
                                    List<KeyValuePair<T, int>> neighborValuesDistribution = narrowRegion.NeighborValuesDistribution.OrderByDescending(c => c.Value).ToList();
                                    T neighborID = neighborValuesDistribution.First().Key;
                                    // && binds tighter than ||. The region takes the neighbour
                                    // value when the rule accepts it, or when it is a single cell
                                    // bordered by more than two distinct values; otherwise it is
                                    // refilled with its original value.
                                    if (shouldReplaceBasedOnValue(neighborID, narrowRegion.Value) || narrowRegion.CellIDs.Count == 1 && narrowRegion.NeighborValuesDistribution.Keys.Count > 2)
                                    {
                                        CellRegionFiller.FloodFillRegion(cellLocation, raster, neighborValuesDistribution.First().Key);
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
                            else
                            {
                                CellRegionFiller.FloodFillRegion(cellLocation, raster, originalCellValue);
                            }
                        }
                    }
                }
            }
        }
    }
}

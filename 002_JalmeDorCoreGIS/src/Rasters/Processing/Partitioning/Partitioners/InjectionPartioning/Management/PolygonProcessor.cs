/*
 * Divides a polygon's bounding box into strips along its longer side and collects an InjectionSet
 * for each strip. GetPolygonSplit picks the axis and sizes the strips to roughly
 * sampleWidthInCells. It snaps each strip end to the nearest precomputed split boundary through
 * GetNearestSplitEnd, then passes the strip range to InjectionSetBuilder. Strips are contiguous:
 * each starts one cell after the previous end, and the last one always ends at the polygon's
 * maximum.
 */
using System.Drawing;
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Models;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Management
{
    internal static class PolygonProcessor
    {
        /// <summary>
        /// Finds the first split from index 1 onward whose Max is at least splitEnd, then returns
        /// whichever of that split and its predecessor has the closer Max, with ties going to the
        /// later one. For example, Maxes 9, 19 and 29 with splitEnd 21.5 return 19. If no split
        /// reaches splitEnd, the Max at index 0 is returned.
        /// </summary>
        public static int GetNearestSplitEnd(CRBoundsInt[] splits, double splitEnd)
        {
            var splitStartIndex = 0;
            var splitEndIndex = 0;
            for (var i = 1; i < splits.Length; i++)
            {
                if (splits[i].Max >= splitEnd)
                {
                    splitEndIndex = i;
                    splitStartIndex = i - 1;
                    break;
                }
            }

            if (splitStartIndex < 0)
            {
                splitStartIndex = 0;
            }

            var nearestIndex = splitEndIndex;
            if (Math.Abs(splits[splitStartIndex].Max - splitEnd) < Math.Abs(splits[splitEndIndex].Max - splitEnd))
            {
                nearestIndex = splitStartIndex;
            }

            return splits[nearestIndex].Max;
        }

        public static PolygonSplit GetPolygonSplit<T>(Raster<SpatialPartitioningCell<T>> raster,
            CRBoundsPoint polygonBounds, SpatialPartitioningCell<T> polygonColor, double sampleWidthInCells,
            CRBoundsInt[] horizontalSplits, CRBoundsInt[] verticalSplits)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            // Bounds are treated as inclusive here, so Min.X 0 and Max.X 99 give a width of 100.
            var polygonBoundsWidth = polygonBounds.Max.X - polygonBounds.Min.X + 1;
            var polygonBoundsHeight = polygonBounds.Max.Y - polygonBounds.Min.Y + 1;

            var injectionSetList = new List<InjectionSet>();
            Point polygonSplitWindowSize;
            // Wider boxes are cut along X using horizontalSplits; square or taller boxes are cut
            // along Y using verticalSplits.
            if (polygonBoundsWidth > polygonBoundsHeight)
            {
                // If the extent is under half a sample width, splitCount is held at 1 so the
                // whole extent forms a single strip.
                var splitCount = Math.Max(1, (int)Math.Round(polygonBoundsWidth / sampleWidthInCells));
                // For example, a width of 100 with a sample width of 30 gives round(3.33) = 3
                // strips of 33.33 cells and a window size of (33, 0).
                var fSplitWidth = (double)polygonBoundsWidth / splitCount;
                polygonSplitWindowSize = new Point((int)Math.Round(fSplitWidth), 0);

                var injectStart = polygonBounds.Min.X;
                for (var j = 0; j < splitCount; j++)
                {
                    var last = injectStart + fSplitWidth - 1;
                    var injectEnd = GetNearestSplitEnd(horizontalSplits, last);
                    if (j == splitCount - 1)
                    {
                        injectEnd = polygonBounds.Max.X;
                    }

                    // The builder receives the uniform fSplitWidth and the index j, so its sample
                    // line sits at the centre of the j-th even strip, while injectStart and
                    // injectEnd carry the snapped range.
                    var injectionSet =
                        InjectionSetBuilder.GetInjectionSetX(raster, polygonBounds, polygonColor, fSplitWidth, j,
                            injectStart, injectEnd);
                    injectionSetList.Add(injectionSet);
                    injectStart = injectEnd + 1;
                }
            }
            else
            {
                var splitCount = Math.Max(1, (int)Math.Round(polygonBoundsHeight / sampleWidthInCells));
                var fSplitWidth = (double)polygonBoundsHeight / splitCount;

                polygonSplitWindowSize = new Point(0, (int)Math.Round(fSplitWidth));

                var injectStart = polygonBounds.Min.Y;
                for (var j = 0; j < splitCount; j++)
                {
                    var last = injectStart + fSplitWidth - 1;
                    var injectEnd = GetNearestSplitEnd(verticalSplits, last);
                    if (j == splitCount - 1)
                    {
                        injectEnd = polygonBounds.Max.Y;
                    }

                    var injectionSet =
                        InjectionSetBuilder.GetInjectionSetY(raster, polygonBounds, polygonColor, fSplitWidth, j,
                            injectStart, injectEnd);
                    injectionSetList.Add(injectionSet);
                    injectStart = injectEnd + 1;
                }
            }

            return new PolygonSplit(injectionSetList, polygonBounds, polygonSplitWindowSize);
        }
    }
}

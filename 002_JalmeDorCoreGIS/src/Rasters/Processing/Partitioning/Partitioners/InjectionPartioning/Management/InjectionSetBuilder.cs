/*
 * Builds the injection points for one strip of a partitioned polygon. The X and Y methods mirror
 * each other. Each fixes a sample line through the centre of strip splitID and walks it across the
 * polygon's bounds. Every unbroken run of cells equal to polygonColor becomes an Injection at the
 * run's midpoint. All Injections share the strip's bounds, which span the injection range on the
 * split axis and the polygon's full extent on the other axis.
 */
using System.Drawing;
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Models;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Management
{
    internal static class InjectionSetBuilder
    {
        public static InjectionSet GetInjectionSetX<T>(Raster<SpatialPartitioningCell<T>> raster,
            CRBoundsPoint polygonBounds, SpatialPartitioningCell<T> polygonColor,
            double splitSize, int splitID, int injectionStart, int injectionEnd)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var bounds = new CRBoundsPoint();

            bounds.AddPoint(new Point(injectionStart, polygonBounds.Min.Y));
            bounds.AddPoint(new Point(injectionEnd, polygonBounds.Max.Y));

            var injectionList = new List<Injection>();

            // Centre of strip splitID: with Min.X 10, splitSize 20 and splitID 1, this is 10 + 20
            // * 1.5 = 40. Math.Round rounds halves to even, so 42.5 becomes 42.
            var splitX = (int)Math.Round(polygonBounds.Min.X + (splitSize * (splitID + 0.5)));

            // minY and maxY record the first and last matching rows across all runs, so gaps
            // between runs count toward polygonSplitSize; -1 means nothing has been found yet.
            var minY = -1;
            var maxY = -1;
            var splitSegmentStartY = -1;
            // Rows run from Min.Y up to but not including Max.Y, and the cell index is row-major,
            // y * Width + splitX.
            for (var y = polygonBounds.Min.Y; y < polygonBounds.Max.Y; y++)
            {
                var point = y * raster.Width + splitX;
                
                if (raster.Cells[point] == polygonColor)
                {
                    if (splitSegmentStartY == -1)
                    {
                        splitSegmentStartY = y;
                    }

                    if (minY == -1)
                    {
                        minY = y;
                    }

                    maxY = y;
                }
                else if (splitSegmentStartY != -1)
                {
                    var injection = GetSplitSegmentInjectionX(splitX, splitSegmentStartY, y - 1, bounds);
                    injectionList.Add(injection);
                    splitSegmentStartY = -1;
                }
            }

            // A run still open when the scan ends is closed at Max.Y - 1, the last row visited.
            if (splitSegmentStartY != -1)
            {
                var injection = GetSplitSegmentInjectionX(splitX, splitSegmentStartY, polygonBounds.Max.Y - 1, bounds);
                injectionList.Add(injection);
            }

            // If no cell matched, both values are still -1 and the size is 0.
            var polygonSplitSize = maxY - minY;
            return new InjectionSet(injectionList, polygonSplitSize, bounds);
        }

        public static InjectionSet GetInjectionSetY<T>(Raster<SpatialPartitioningCell<T>> raster,
            CRBoundsPoint polygonBounds, SpatialPartitioningCell<T> polygonColor, double splitSize, int splitID,
            int injectionStart, int injectionEnd)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var bounds = new CRBoundsPoint();

            bounds.AddPoint(new Point(polygonBounds.Min.X, injectionStart));
            bounds.AddPoint(new Point(polygonBounds.Max.X, injectionEnd));

            var injectionList = new List<Injection>();

            // The same strip-centre formula on the Y axis; the scan below walks columns Min.X up
            // to but not including Max.X on row splitY.
            var splitY = (int)Math.Round(polygonBounds.Min.Y + (splitSize * (splitID + 0.5)));

            var minX = -1;
            var maxX = -1;
            var splitSegmentStartX = -1;
            for (var x = polygonBounds.Min.X; x < polygonBounds.Max.X; x++)
            {
                var point = splitY * raster.Width + x;

                if (raster.Cells[point] == polygonColor)
                {
                    if (splitSegmentStartX == -1)
                    {
                        splitSegmentStartX = x;
                    }

                    if (minX == -1)
                    {
                        minX = x;
                    }

                    maxX = x;
                }
                else if (splitSegmentStartX != -1)
                {
                    var injection = GetSplitSegmentInjectionY(splitY, splitSegmentStartX, x - 1, bounds);
                    injectionList.Add(injection);
                    splitSegmentStartX = -1;
                }
            }

            if (splitSegmentStartX != -1)
            {
                var injection = GetSplitSegmentInjectionY(splitY, splitSegmentStartX, polygonBounds.Max.X - 1, bounds);
                injectionList.Add(injection);
            }

            // Span from the first to the last matching column, or 0 when none matched.
            var polygonSplitSize = maxX - minX;
            return new InjectionSet(injectionList, polygonSplitSize, bounds);
        }

        private static Injection GetSplitSegmentInjectionX(int splitX, int splitSegmentStartY, int splitSegmentEndY,
            CRBoundsPoint bounds)
        {
            // Size is end minus start, so a one-cell run has size 0. The midpoint uses integer
            // division, so rows 3 to 6 give 4.
            var size = splitSegmentEndY - splitSegmentStartY;
            var midPoint = (splitSegmentEndY + splitSegmentStartY) / 2;
            var injection = new Injection(new Point(splitX, midPoint), size, bounds);
            return injection;
        }

        private static Injection GetSplitSegmentInjectionY(int splitY, int splitSegmentStartX, int splitSegmentEndX,
            CRBoundsPoint bounds)
        {
            // Mirror of the X case: a run from column 3 to column 6 gives size 3 and an injection
            // at (4, splitY).
            var size = splitSegmentEndX - splitSegmentStartX;
            var midPoint = (splitSegmentEndX + splitSegmentStartX) / 2;
            var injection = new Injection(new Point(midPoint, splitY), size, bounds);
            return injection;
        }
    }
}

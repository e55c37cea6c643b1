/*
 * Finds, for cells of one feature in a raster, the largest filled circle of that feature's value
 * that fits inside the feature bounds. The static constructor rasterises circles of growing size
 * once and keeps, per size index, only the cells that size adds over the previous one. It stores
 * these both as offsets from a centre and as offsets from an upper-left cell.
 * GetLargestCircularRegionAtPoint grows a circle by testing those added cells.
 * GetLargestCircularRegions combines both tables into a grid keyed by circle centre.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace JalmeDor.Core.GIS.Rasters.Processing.LargestCircleFinder
{
    public static class LargestCirclesWithinPolygonDetector
    {
        private const int MaxCircleDetectionSize = 128;

        /// <summary>
        /// Index i holds the cells added by circle i, drawn with radius (i + 1) / 2, as offsets
        /// from cell (64, 64) of the drawing. Index 0 is empty.
        /// </summary>
        private static readonly List<(int x, int y)>[] _increasingCirclePointSets;
        /// <summary>
        /// Drawn with the centre at the radius, so each circle's bounding square starts at (0, 0)
        /// and offsets are relative to its upper-left cell.
        /// </summary>
        private static readonly List<(int x, int y)>[] _increasingCirclePointSetsLeading;

        static LargestCirclesWithinPolygonDetector()
        {
            _increasingCirclePointSets = GetIncreasingCirclePointSets(
                maxCircleSize: MaxCircleDetectionSize,
                calculateCircleCenter: (circle, maxCircleSize) =>
                {
                    return maxCircleSize / 2.0f; // The center of the circle is always at the center of the bitmap
                });
            CenterIncreasingCirclePointSets();

            _increasingCirclePointSetsLeading = GetIncreasingCirclePointSets(
                maxCircleSize: MaxCircleDetectionSize,
                calculateCircleCenter: (circle, maxCircleSize) =>
                {
                    return (circle + 1) / 2.0f; // The center of the circle is always at the radius of (circle+1) to match the upper left cell when drawn.
                });
        }

        private static void CenterIncreasingCirclePointSets()
        {
            float center = MaxCircleDetectionSize / 2;
            for (int radius = 0; radius < _increasingCirclePointSets.Length; radius++)
            {
                int radiusInt = (int)center;
                for (int i = 0; i < _increasingCirclePointSets[radius].Count; i++)
                {
                    // Only the centred table is shifted; a cell drawn at (65, 64) becomes the
                    // offset (1, 0).
                    _increasingCirclePointSets[radius][i] = (_increasingCirclePointSets[radius][i].x - radiusInt, _increasingCirclePointSets[radius][i].y - radiusInt);
                }
            }
        }

        /// <summary>
        /// Both grids are indexed [x, y] and sized to Max + 1, so cells left of or above the bounds
        /// are never written and read as 0. The leading search treats each cell as a circle's
        /// upper-left corner and posts the result at the circle's centre. The centred search runs
        /// only where nothing was posted yet. The returned grid holds circle indices at centre
        /// cells, with 0 where none was found.
        /// </summary>
        public static int[,] GetLargestCircularRegions<T>(Raster<T> raster, CRBoundsPoint featureBounds, T featureID) where T : IEquatable<T>
        {
            int[,] largestCirclesAtCellIDs = new int[featureBounds.Max.X + 1, featureBounds.Max.Y + 1];
            int[,] largestCirclesAtCellLocations = new int[featureBounds.Max.X + 1, featureBounds.Max.Y + 1];
            for (int y = featureBounds.Min.Y; y <= featureBounds.Max.Y; y++)
            {
                for (int x = featureBounds.Min.X; x <= featureBounds.Max.X; x++)
                {
                    int index = y * raster.Width + x;
                    T cellValue = raster.Cells[index];
                    if (cellValue.Equals(featureID))
                    {
                        /*
                         *  We have to deal with the problem that circles that are very large, can overlap in a way such that as we search from smallest to largsest,
                         *  we can skip over a circle which is actually larger than one we would have found but because of coverage of the search area, didn't find it.
                         *  The solution is to search in both directions.
                         */

                        int previousLocationSolution = 0;
                        // Warm-starts from the up-left diagonal cell's leading result. At an x or
                        // y of 0 there is no such cell, so the search starts at index 0.
                        if (x > 0 && y > 0)
                        {
                            previousLocationSolution = largestCirclesAtCellIDs[x - 1, y - 1];
                        }
                        Point cellLocation = new Point(x, y);
                        int maxCircularRegionSizeLeading = GetLargestCircularRegionAtPoint(raster, featureBounds, _increasingCirclePointSetsLeading, cellLocation, cellValue, previousLocationSolution);
                        if (maxCircularRegionSizeLeading > 0)
                        {
                            largestCirclesAtCellIDs[x, y] = maxCircularRegionSizeLeading;
                            // Records the leading circle at the cell its centre falls on, about
                            // half its diameter down and right; for a diameter of 6 found at (10,
                            // 10) the value 6 is stored at (13, 13).
                            // A smaller circle found later for the same centre keeps the larger one.
                            int centre = maxCircularRegionSizeLeading / 2;
                            largestCirclesAtCellLocations[x + centre, y + centre] = Math.Max(largestCirclesAtCellLocations[x + centre, y + centre], maxCircularRegionSizeLeading);
                            
                        }
                        if (largestCirclesAtCellLocations[x, y] == 0)
                        {
                            int circleID = 0;
                            if (x > 0 && y > 0)
                            {
                                // The centred search also warm-starts from the diagonal value in
                                // the centre grid, which a leading circle may have posted.
                                circleID = largestCirclesAtCellLocations[x - 1, y - 1];
                            }
                            int maxCircularRegionSize = GetLargestCircularRegionAtPoint(raster, featureBounds, _increasingCirclePointSets, cellLocation, cellValue, circleID);
                            if (maxCircularRegionSize > 0)
                            {
                                largestCirclesAtCellLocations[x, y] = maxCircularRegionSize;
                            }
                        }
                    }
                }
            }
            return largestCirclesAtCellLocations;
        }

        /// <summary>
        /// Tests circle sets from previousSolution - 1 upward, or from 0. It returns the index of
        /// the last set whose cells all lay inside featureBounds and held cellValue. Sets below the
        /// start are not tested, so the result assumes they pass. With previousSolution 6, if sets
        /// 5 and 6 pass and set 7 fails, it returns 6. If every set passes it returns 127; it never
        /// returns below 0, as set 0 is empty.
        /// </summary>
        public static int GetLargestCircularRegionAtPoint<T>(Raster<T> raster, CRBoundsPoint featureBounds, List<(int x, int y)>[] increasingCirclePoints, Point cellLocation, T cellValue, int previousSolution) where T : IEquatable<T>
        {
            bool done = false;
            int i = previousSolution > 0 ? previousSolution - 1 : 0;
            for (; i < increasingCirclePoints.Length; i++)
            {
                foreach ((int x, int y) in increasingCirclePoints[i])
                {
                    Point outerCellLocation = new Point(cellLocation.X + x, cellLocation.Y + y);
                    int outerIndex = outerCellLocation.Y * raster.Width + outerCellLocation.X;
                    if (outerCellLocation.X < featureBounds.Min.X) { done = true; break; }
                    if (outerCellLocation.Y < featureBounds.Min.Y) { done = true; break; }
                    if (outerCellLocation.X > featureBounds.Max.X) { done = true; break; }
                    if (outerCellLocation.Y > featureBounds.Max.Y) { done = true; break; }

                    if (raster.Cells[outerIndex].Equals(cellValue)) { continue; }
                    done = true;
                    break;
                }
                if (done) { break; }
            }
            i--;
            return i;
        }

        /// <summary>
        /// Draws filled, non-antialiased circles of radius (circle + 1) / 2 on fresh transparent
        /// bitmaps, at the centre given by calculateCircleCenter. For each index it stores the
        /// cells added over the previous drawing. Index 0 draws nothing, so index 1 holds every
        /// cell of the first circle.
        /// </summary>
        private static List<(int x, int y)>[] GetIncreasingCirclePointSets(int maxCircleSize,
                                                                           Func<int, int, float> calculateCircleCenter)
        {
            List<(int x, int y )>[] circlePointSets = new List<(int x, int y)>[maxCircleSize];

            using (SKPaint circlePaint = new SKPaint())
            {
                circlePaint.Style = SKPaintStyle.Fill;
                circlePaint.Color = SKColors.Red;
                circlePaint.IsAntialias = false;
                SKBitmap? lastBitmap = null;
                for (int circle = 0; circle < maxCircleSize; circle++)
                {
                    float center = calculateCircleCenter(circle, maxCircleSize);
                    float radius = (circle + 1) / 2.0f;

                    SKBitmap bitmap = new SKBitmap(maxCircleSize, maxCircleSize, false);
                    using (SKCanvas canvas = new SKCanvas(bitmap))
                    {
                        canvas.Clear(SKColors.Transparent);
                        circlePointSets[circle] = new List<(int x, int y)>();

                        if (circle >= 1)
                        {
                            circlePointSets[circle] = GetDeltaCells(circlePaint, lastBitmap, bitmap, canvas, center, radius, maxCircleSize);
                        }
                    }

                    lastBitmap?.Dispose();
                    lastBitmap = bitmap;
                }
            }
            return circlePointSets;
        }

        private static List<(int x, int y)> GetDeltaCells(
            SKPaint circlePaint, 
            SKBitmap? lastBitmap, 
            SKBitmap bitmap, 
            SKCanvas canvas,
            float center,
            float radius,
            int maxCircleSize)
        {
            canvas.DrawCircle(center, center, radius, circlePaint);
            // offset and size frame the square window to scan. When center - radius has a half
            // fraction, truncation loses half a cell, so size grows by one. Centred circle 2:
            // radius 1.5 and centre 64 give 62.5, offset 62 and size 4. Leading circle 2 gives
            // offset 0 and size 3.
            float offsetF = center - radius;
            int offset = (int)(offsetF);
            int size = (int)(radius * 2);
            if (offset * 2 != (int)(offsetF * 2))
            {
                size += 1;
            }
            size = Math.Min(maxCircleSize, size);
            List<(int,int)> oldPixels = GetIntersectingPixels(lastBitmap!, bitmap, offset, size);
            // Cells on in the new drawing but not on in both drawings are the ones this circle
            // adds.
            List<(int, int)> removedPixels = GetOnPixels(bitmap, offset, size).Except(oldPixels).ToList();
            return removedPixels;
        }

        private static List<(int x, int y)> GetOnPixels(SKBitmap bitmap, int offset, int size)
        {
            List<(int x, int y)> onPixels = new();
            SKColor[] pixels = bitmap.Pixels;
            for (int y = offset; y < offset+size; y++)
            {
                int boffset = y * bitmap.Width; // y * width = goes to the correct element[0] of the next line
                for (int x = offset; x < offset+size; x++)
                {
                    if (pixels[boffset + x].Alpha != 0)
                    {
                        onPixels.Add((x, y));
                    }
                }
            }
            return onPixels;
        }

        private static List<(int x, int y)> GetIntersectingPixels(SKBitmap bitmap0, SKBitmap bitmap1, int offset, int size)
        {
            List<(int x, int y)> onPixels = new();
            SKColor[] pixels0 = bitmap0.Pixels;
            SKColor[] pixels1 = bitmap1.Pixels;
            for (int y = offset; y < offset + size; y++)
            {
                int boffset = y * bitmap0.Width;
                for (int x = offset; x < offset + size; x++)
                {
                    // A cell counts only where both drawings have non-zero alpha. The bitmaps
                    // share one width, so one row offset serves both.
                    if (pixels0[boffset + x].Alpha != 0 && pixels1[boffset + x].Alpha != 0)
                    {
                        onPixels.Add((x, y));
                    }
                }
            }
            return onPixels;
        }
    }
}

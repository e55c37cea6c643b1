/*
 * Finds non-overlapping circular sample regions inside one feature of a raster. Every cell in the
 * feature's bounds whose largest-circle radius reaches the minimum becomes a candidate. Candidates
 * are sorted largest Size first and kept greedily against a scratch bitmap that records discs
 * already claimed. The bitmap comes from the caller and is never cleared here, so discs from
 * earlier features also block candidates of later ones.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using SkiaSharp;
using System.Collections.Concurrent;
using System.Drawing;
using JalmeDor.Core.GIS.Rasters.Processing.LargestCircleFinder;

namespace JalmeDor.Core.GIS.SamplePointsCreators
{
    public static class SampleRegionDetector
    {
        public static List<SampleRegion> GetUniqueSampleRegionsForFeature<T>(Raster<T> raster, CRBoundsPoint featureBounds, T featureID,
            int minSampleRegionSize, int maxSignificantSampleRegionSize, bool prioritizeLargeRegions, SKBitmap uniqueScratchPadBitmap) where T : IEquatable<T>
        {
            List<SampleRegion> zoneSampleRegions = new List<SampleRegion>();

            // The grid is read with full raster coordinates [x, y] across the feature bounds, so
            // it must cover at least those bounds.
            int[,] cellCircleRadii = LargestCirclesWithinPolygonDetector.GetLargestCircularRegions(raster, featureBounds, featureID);

            // Collect all cells with radii
            for (int y = featureBounds.Min.Y; y <= featureBounds.Max.Y; y++)
            {
                for (int x = featureBounds.Min.X; x <= featureBounds.Max.X; x++)
                {
                    int radius = cellCircleRadii[x, y];

                    if (radius >= minSampleRegionSize)
                    {
                        // The radius is passed as the diameter argument, so the region's Size is
                        // radius / 2: a radius of 6 gives Size 3.
                        SampleRegion region = new SampleRegion(new Point(x, y), radius);
                        zoneSampleRegions.Add(region);
                    }
                }
            }

            // Sort regions in descending order of size
            if (zoneSampleRegions.Count > 0)
            {
                // OrderByDescending is stable, so equal sizes keep the row-by-row scan order.
                zoneSampleRegions = zoneSampleRegions.OrderByDescending(x => x.Size).ToList();

                zoneSampleRegions = GetUniqueSampleRegions(zoneSampleRegions, maxSignificantSampleRegionSize, prioritizeLargeRegions, uniqueScratchPadBitmap);
            }

            return zoneSampleRegions;
        }

        private static List<SampleRegion> GetUniqueSampleRegions(List<SampleRegion> zoneSampleRegions, int maxSignificantSampleRegionSize, bool prioritizeLargeRegions, SKBitmap uniqueScratchPadBitmap)
        {
            List<SampleRegion> uniqueZoneSampleRegions = new List<SampleRegion>();

            int divisor = prioritizeLargeRegions ? 1 : 2;

            using (SKCanvas canvas = new SKCanvas(uniqueScratchPadBitmap))
            using (SKPaint erasePaint = new SKPaint())
            {
                erasePaint.Style = SKPaintStyle.Fill;
                erasePaint.Color = SKColors.Red;  //this will create a unique color in the scratch pad that presents overlapping region circles
                erasePaint.IsAntialias = false;

                //create a set with the sample size regions and populate it with just the unique circles
                foreach (SampleRegion region in zoneSampleRegions)
                {
                    // Any non-black pixel, including a red disc from an earlier region, means the
                    // centre is already claimed. Only the centre pixel is tested, so discs may
                    // still overlap.
                    if (uniqueScratchPadBitmap.GetPixel(region.Location.X, region.Location.Y) != SKColors.Black)
                    {
                        continue;
                    }

                    uniqueZoneSampleRegions.Add(region);

                    // The disc radius is Size capped at the maximum, then integer-divided by the
                    // divisor, which is 2 when large regions are not prioritized. For Size 40 and
                    // maximum 64 that gives 20.
                    canvas.DrawCircle(region.Location.X, region.Location.Y, Math.Min(region.Size, maxSignificantSampleRegionSize) / divisor, erasePaint);
                }
            }

            return uniqueZoneSampleRegions;
        }
    }
}

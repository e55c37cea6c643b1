/*
 * Groups positioned images into per-day clusters over a square analysis grid laid across the
 * field, and turns per-image detection values into interpolated coverage maps written as .grd and
 * .kmz files. Clustering runs from GetDateClusters through GetDateGrids, which bins each image by
 * local date and grid cell, and GetImagesFromGrid, which counts the cells holding enough images;
 * days whose covered area is too small are dropped, and the rest either open a cluster or merge
 * into a later one. Map output runs from GetMapPointData, which turns processing results into map
 * points, through GenerateMap and CreateMapForDetectionType, which dedupe the points, triangulate
 * them, interpolate a value at every usable elevation-grid cell, clamp outliers and save the grid
 * and KMZ into a temporary folder. The naming, title and percentile helpers serve these paths; the
 * class keeps no mutable state of its own, though some methods change the lists and arrays passed
 * in.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.TD;
using System.Drawing;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.ElnoRex;
using NLog;
using System.IO;
using System.IO.Compression;
using SkiaSharp;
using CropRecordsPCL.Models.ElnoRex;
using System.Numerics;
using TriangleNet;
using TriangleNet.Topology;
using TriangleNet.Geometry;
using NetTopologySuite.Noding;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL;
using CropRecordsPCL.GIS.ElnoRex;
namespace CropRecordsPCL.GIS.ElnoRex
{
      public static class ElnoRexMapGeneration
    {
        public static DateTime ElnoRexEraStart = new DateTime(2020, 1, 1);
        /// <summary>
        /// Sentinel held by elevation-grid cells that have no data; because it is a float, cells
        /// are compared against it with a small tolerance rather than by equality.
        /// </summary>
        public const float NullValue3D = 1.70141E+38f;
        /// <summary>
        /// Tolerance for the NullValue3D comparison in CreateGridForDetectionType.
        /// </summary>
        private const float Epsilon = 0.000001f;
        public const int MaxSecondsBetweenImageSets = 5;
        /// <summary>
        /// Fallback spacing in feet, used by GetImageSpacing when no image is supplied; callers
        /// convert it to metres before sizing the analysis grid.
        /// </summary>
        public const int StandardImageSpacingInFeet = 65;
        public const int MaximumClusterDays = 5;
        public const double MinimumClusterCoverageRate = 0.0025;
        /// <summary>
        /// A grid cell counts as an active analysis point only when at least this many images fall
        /// in it, so a cell with a single image adds its image to a cluster but adds no area.
        /// </summary>
        private const int MiniumumImagesPerAnalsysisPoint = 2;
        /// <summary>
        /// Upper bound on the ratio of running cluster area to covered field area; past it a day
        /// opens its own cluster instead of merging. For example, with 30000 m² covered, a running
        /// 30000 m² plus a new 8000 m² gives about 1.27, which forces a new cluster.
        /// </summary>
        private const double MaximumFieldCoverageInOperation = 1.2;
        
        // --- Helper methods ---------------------------------------------------
        private static double GetFieldCoverageRate(GeoSKBitmap baseMap)
        {
            // Fraction of base-map pixels with nonzero alpha, taken as the share of the map's
            // bounding box that is field; 600 opaque pixels out of 1000 give 0.6. An empty pixel
            // array divides 0 by 0 and yields NaN.
            SKColor[] pixels = baseMap.Bitmap.Pixels;
            return pixels.Count(pixel => pixel.Alpha > 0) / (double)pixels.Length;
        }

        private static UTMPoint GetFieldSouthWest(GeoSKBitmap baseMap, bool isUtmZoneOverride, int utmZoneNumber)
        {
            // Converts the south-west corner of the base map to UTM; the override zone is passed
            // only when isUtmZoneOverride is set, and 0 is passed otherwise.
            LatLngUTMConverter converter = new LatLngUTMConverter();
            return converter.convertLatLngToUtm(
                baseMap.LatitudeSouth, baseMap.LongitudeWest,
                isUtmZoneOverride ? utmZoneNumber : 0);
        }

        private static UTMPoint GetFieldNorthEast(GeoSKBitmap baseMap, bool isUtmZoneOverride, int utmZoneNumber)
        {
            // Uses the same zone choice as the south-west corner, so the width and height
            // differences taken later are in one coordinate system.
            LatLngUTMConverter converter = new LatLngUTMConverter();
            return converter.convertLatLngToUtm(
                baseMap.LatitudeNorth, baseMap.LongitudeEast,
                isUtmZoneOverride ? utmZoneNumber : 0);
        }

        /// <summary>
        /// Measures the field from the base map, derives the analysis-grid spacing from the images,
        /// and hands these numbers to the private overload, which does the binning and merging.
        /// </summary>
        public static ImageDateCluster GetDateClusters(
            List<ElnoRexImageBase> images,
            List<ElnoRexImageBase> unidentifiedImages,
            GeoSKBitmap baseMap,
            int utmZoneNumber,
            bool isUtmZoneOverride,
            int maximumDaysPerCluster,
            double minimumClusterCoverageRate,
            bool removeTransportModeImages)
        {
            double fieldCoverageRate = GetFieldCoverageRate(baseMap);

            UTMPoint fieldSouthWest = GetFieldSouthWest(baseMap, isUtmZoneOverride, utmZoneNumber);
            UTMPoint fieldNorthEast = GetFieldNorthEast(baseMap, isUtmZoneOverride, utmZoneNumber);

            // The widest image spacing in feet sets the grid: the 65 ft default becomes 19.812 m
            // after conversion and 29.718 m after the 1.5 factor in
            // GetTargetAnalysisPointsSpacing.
            double imageSpacing = GetImageSpacing(images);

            // The analysis points form a square grid, but
            // since images can be taken at corners, special care
            // must be taken when combining spacing between images.
            double analysisPointSpacing = GetTargetAnalysisPointsSpacing(
                CropRecordsPCL.Helper.UnitConversion.ConvertUnits(imageSpacing, "feet", "m"));

            return GetDateClusters(
                images, unidentifiedImages,
                analysisPointSpacing,
                fieldSouthWest, fieldNorthEast,
                maximumDaysPerCluster,
                fieldCoverageRate, minimumClusterCoverageRate,
                removeTransportModeImages
            );
        }

        /// <summary>
        /// Bins images into one grid per day, then walks the days newest first so an older day can
        /// only merge into a cluster already opened by a later day. The result is keyed by the date
        /// of the day that opened each cluster.
        /// </summary>
        private static ImageDateCluster GetDateClusters(List<ElnoRexImageBase> images,
            List<ElnoRexImageBase> unidentifiedImages,
            double analysisPointSpacing,
            UTMPoint fieldSouthWest,
            UTMPoint fieldNorthEast,
            int maximumDaysPerCluster,
            double fieldCoverageRate,
            double minimumClusterCoverageRate,
            bool removeTransportModeImages)
        {
            // Width and height are in metres, because both corners are UTM points.
            double fieldWidth = fieldNorthEast.Easting - fieldSouthWest.Easting;
            double fieldHeight = fieldNorthEast.Northing - fieldSouthWest.Northing;

            // The ceiling covers a partial last cell and the +1 adds a column for the far edge.
            // Example: a 300 m width with 29.718 m spacing gives ceil(10.09) = 11, plus 1 = 12
            // columns, indices 0 to 11.
            int analysisGridWidth = (int)Math.Ceiling(fieldWidth / analysisPointSpacing) + 1;
            int analysisGridHeight = (int)Math.Ceiling(fieldHeight / analysisPointSpacing) + 1;

            // Bin the images by the date then position in the analysis grid.
            Dictionary<DateTime, List<ElnoRexImageBase>[,]> dateGrids = GetDateGrids(
                images,
                unidentifiedImages,
                analysisPointSpacing,
                fieldSouthWest,
                analysisGridWidth,
                analysisGridHeight,
                removeTransportModeImages
            );

            // Index the total field rate by date.
            ImageDateCluster dateClusters = new ImageDateCluster();

            // Check and see if we met the minimum images per cluster,
            // and if we didn't see if we can scrape more images out
            // from the nearby day clusters.
            double fieldArea = fieldWidth * fieldHeight;
            // The minimum is a fraction of the real field area, not of the bounding box: a 60000
            // m² box at 0.5 coverage with rate 0.0025 needs 75 m², so one active point of about
            // 883 m² already qualifies.
            double fieldAreaCovered = fieldArea * fieldCoverageRate;
            double fieldMinimumCoverage = fieldAreaCovered * minimumClusterCoverageRate;

            // Loop over each date grid finding which points have enough images
            // to form coverage and create the date cluster, which also applies
            // the minimum rule, where if the group doesn't meet the minimum field area
            // coverage, it gets merged into another group.
            double newestCoverage = 0;
            // Newest-first order is required: a day looks for a cluster on a later date, which
            // exists only if that later day was handled first. newestCoverage holds the area of
            // the most recently opened cluster plus every area merged since.
            foreach (KeyValuePair<DateTime, List<ElnoRexImageBase>[,]> dateGrid in dateGrids.OrderByDescending(x => x.Key))
            {
                GetImagesFromGrid(dateGrid.Value, analysisGridWidth,
                    analysisGridHeight, out List<ElnoRexImageBase> activeAnalysisImages,
                                        out int activeAnalysisPoints);

                // Area is approximated as active cells times one cell's area; cells with fewer
                // than two images contribute nothing.
                double nezArea = activeAnalysisPoints * (analysisPointSpacing * analysisPointSpacing);
                // Days below the minimum are skipped entirely, so their images end up in no
                // cluster.
                if (nezArea >= fieldMinimumCoverage)
                {
                    bool mergedClusterIntoExisting = false;
                    DateTime foundKeyToMergeInto = DateTime.MinValue;
                    // Tries later dates from the farthest allowed down to the next day. With
                    // maximumDaysPerCluster 5 it checks Key+4, +3, +2, +1, so if clusters exist at
                    // +1 and +3 it picks +3. With a value of 1 or less the loop never runs and
                    // every qualifying day opens its own cluster.
                    for (int i = maximumDaysPerCluster - 1; i > 0; i--)
                    {
                        foundKeyToMergeInto = dateGrid.Key.AddDays(i);
                        if (dateClusters.ContainsKey(foundKeyToMergeInto))
                        {
                            // Found it.
                            mergedClusterIntoExisting = true;
                            break;
                        }
                    }

                    // Check max rate too since in crop land we don't want to
                    // start merging stuff into groups that were evaluated quite
                    // a while ago.
                    if ((newestCoverage + nezArea) / fieldAreaCovered > MaximumFieldCoverageInOperation || !mergedClusterIntoExisting)
                    {
                        // In the existing images day grid, nothing should be there.
                        dateClusters.Add(dateGrid.Key.Date, new List<ClusterData>());
                        dateClusters[dateGrid.Key.Date].Add(new ClusterData(dateGrid.Key.Date, dateGrid.Value, activeAnalysisImages));
                        // Later merges are measured against this cluster's area alone.
                        newestCoverage = nezArea; // Reset coverage.
                    }
                    else
                    {
                        // Merge images into existing.
                        dateClusters[foundKeyToMergeInto].Add(
                            new ClusterData(dateGrid.Key.Date, dateGrid.Value, activeAnalysisImages));
                        newestCoverage += nezArea;
                    }
                }
            }

            return dateClusters;
        }

        /// <summary>
        /// Given a date grid, return the images
        /// and the active analysis points in those images for a given analysis grid.
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="analysisGridWidth"></param>
        /// <param name="analysisGridHeight"></param>
        /// <param name="images"></param>
        /// <param name="activeAnalysisPoints"></param>
        private static void GetImagesFromGrid(List<ElnoRexImageBase>[,] grid,
            int analysisGridWidth, int analysisGridHeight, 
            out List<ElnoRexImageBase> images, out int activeAnalysisPoints)
        {
            images = new List<ElnoRexImageBase>();
            activeAnalysisPoints = 0;

            // The bins hold a reference to each image that has its closest corner
            // hover over that analysis point, so the total counts of these images
            // should match the total counts in clusters.
            for (int y = 0; y < analysisGridHeight; y++)
            {
                for (int x = 0; x < analysisGridWidth; x++)
                {
                    // A null cell means no image landed there.
                    if (grid[x, y] != null)
                    {
                        if (grid[x, y].Count >= MiniumumImagesPerAnalsysisPoint)
                        {
                            activeAnalysisPoints++;
                        }

                        // Images are collected from every non-null cell, including single-image
                        // cells that are not active, so the image list and the active-point count
                        // measure different things.
                        if (grid[x, y].Count > 0)
                        {
                            foreach (ElnoRexImageBase image in grid[x, y])
                            {
                                images.Add(image);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns one grid per local calendar date, each cell holding the images whose position
        /// falls in it; cells with no images stay null.
        /// </summary>
        private static Dictionary<DateTime,
            List<ElnoRexImageBase>[,]> GetDateGrids(
                List<ElnoRexImageBase> images,
                List<ElnoRexImageBase> unidentifiedImages,
                double analysisPointSpacing,
                UTMPoint fieldSouthWest,
                int analysisGridWidth,
                int analysisGridHeight,
                bool removeTransportModeImages)
        {
            // Pre-filter out images that are transport mode
            HashSet<Guid> transportModeExclusions =
                ElnoRexTransportModeFilter.GetTransportModeExclusions(
                    images, unidentifiedImages);

            Dictionary<DateTime,
                List<ElnoRexImageBase>[,]> dateClusters = new Dictionary<DateTime, List<ElnoRexImageBase>[,]>();

            // This would be perfect for parallelism
            // as multiple grids can be made simultaneously.

            // Really this looks well suited for GPU processing.
            foreach (ElnoRexImageBase image in images)
            {
                // Transport-mode images are dropped when removeTransportModeImages is true;
                // otherwise they stay in the grid with FileSize set to 0 on the caller's image
                // object.
                if (transportModeExclusions.Contains(image.ImageID))
                {
                    if (removeTransportModeImages)
                    {
                        continue;
                    }
                    image.FileSize = 0;
                }

                // The key is the date part of the image's local time, so images from one local day
                // share a grid whatever their hour.
                DateTime date = new DateTime(image.LocalTimeTicks).Date;
                if (!dateClusters.ContainsKey(date))
                {
                    // A new grid starts with every cell null; cell lists are created only when an
                    // image lands in them.
                    dateClusters.Add(date, new List<ElnoRexImageBase>[analysisGridWidth, analysisGridHeight]);
                }

                // The offset from the field's south-west corner is divided by the spacing and
                // capped at the last column before truncation; this gives a cell only if
                // image.Longitude and image.Latitude hold UTM eastings and northings in metres.
                // Example: 95 m east at 29.718 m spacing gives 3.19, so column 3; anything east of
                // the field lands in the last column.
                int x = (int)Math.Min((image.Longitude - fieldSouthWest.Easting) /
                    analysisPointSpacing, analysisGridWidth - 1);
                int y = (int)Math.Min((image.Latitude - fieldSouthWest.Northing) /
                    analysisPointSpacing, analysisGridHeight - 1);

                // Correct for Easting / Northing being off in the images due to updates
                // that had an error in the GPS Zone calculation.

                x = Math.Max(x, 0);
                // Together with the line above, this pulls negative indices from images west or
                // south of the corner into column or row 0. The cast truncates toward zero, so
                // offsets between -1 and 0 cells already give 0.
                y = Math.Max(y, 0);

                List<ElnoRexImageBase>[,] dateCluster = dateClusters[date];
                if (dateCluster[x, y] == null)
                {
                    dateCluster[x, y] = new List<ElnoRexImageBase>();
                }

                dateCluster[x, y].Add(image);
            }
            return dateClusters;
        }
        /// <summary>
        /// Writes one PNG per cluster entry to the desktop, one pixel per analysis cell, with a
        /// grey level that grows with the cell's image count. The counter i advances once per
        /// dictionary key, so entries under one key share it and differ only by the date in the
        /// file name.
        /// </summary>
        private static void OutputTestClusterImages(Dictionary<DateTime,
            List<(DateTime date,
            List<ElnoRexImageBase>[,] images,
            List<ElnoRexImageBase> analysisporintsiin)>> dateClusters,
            int analysisGridWidth,
            int analysisGridHeight)
        {
            int i = 0;

            // Day
            foreach (KeyValuePair<DateTime, List<(DateTime date,
            List<ElnoRexImageBase>[,] images,
            List<ElnoRexImageBase> analysisporintsiin)>> dateCluster in dateClusters)
            {
                foreach ((DateTime date, List<ElnoRexImageBase>[,] images, List<ElnoRexImageBase> analysisporintsiin) in dateCluster.Value)
                {
                    // The bitmap is one pixel larger each way so that row analysisGridHeight - y,
                    // which equals analysisGridHeight for y = 0, stays in range; flipping the rows
                    // puts north at the top.
                    SKBitmap clusterBitmap = new SKBitmap(new SKImageInfo(analysisGridWidth + 1, analysisGridHeight + 1));
                    // Write points
                    for (int y = 0; y < analysisGridHeight; y++)
                    {
                        for (int x = 0; x < analysisGridWidth; x++)
                        {
                            if (images[x, y] != null)
                            {
                                // Each image adds 4 to every channel, so a cell with 10 images is
                                // drawn at 40, 40, 40.
                                SKColor color = new SKColor(
                                    (byte)(images[x, y].Count * 4),
                                    (byte)(images[x, y].Count * 4),
                                    (byte)(images[x, y].Count * 4));
                                clusterBitmap.SetPixel(x, analysisGridHeight - y, color);
                            }
                        }
                    }

                    // The date text goes through MakeValidFileName before being placed in the
                    // path.
                    using (FileStream fs = File.OpenWrite(Path.Combine(Environment.GetFolderPath(
                        Environment.SpecialFolder.Desktop), "Cluster-" + i.ToString() +
                            "-" + FilePaths_Helper.MakeValidFileName(date.ToString()) + ".png")))
                    using (SKData image = clusterBitmap.Encode(SKEncodedImageFormat.Png, 100))
                    {
                        image.SaveTo(fs);
                    }
                }

                i++;
            }
        }

        /// <summary>
        /// Heuristic to help eliminate cloudy sets of images. Cloudy
        /// images have wide gaps between consecutive images.
        /// </summary>
        /// <param name="imageSpacing"></param>
        /// <returns></returns>
        private static double GetTargetAnalysisPointsSpacing(double imageSpacing)
        {
            // Widens the spacing by half so that a grid cell spans more than one image gap; 19.812
            // m becomes 29.718 m.
            return imageSpacing * 1.5;
        }

        /// <summary>
        /// Get the largest image spacing of the images provided, or the
        /// standard spacing when there are none.
        /// </summary>
        /// <param name="images"></param>
        /// <returns></returns>
        private static double GetImageSpacing(List<ElnoRexImageBase> images)
        {
            // Starting at int.MinValue lets any real spacing replace it; spacings of 60 and 70
            // give 70.
            double imageSpacing = int.MinValue;
            foreach (ElnoRexImageBase image in images)
            {
                if (image.ImageSpacing > imageSpacing)
                {
                    imageSpacing = image.ImageSpacing;
                }
            }

            // The sentinel survives only when no image raised it, as with an empty list, and then
            // the 65 ft default is returned.
            imageSpacing = imageSpacing == int.MinValue ? StandardImageSpacingInFeet : imageSpacing;
            return imageSpacing;
        }

        public static string GetFileNameIncludingSubDetectionType(
            DateTime date,
            string cropName,
            string detectionType, string extension)
        {
            // Month and day are zero-padded, so month 3 and day 5 give 0305 after the four-digit
            // year; the name is detectionType, an underscore, the eight-digit date and the
            // extension, spaces kept.
            string simpleDate = $"{date.Year}{date.Month:00}{date.Day:00}";

            return detectionType + "_" + simpleDate + extension;
        }

        public static string GetFileName(DateTime date,
            string cropName,
            string detectionType, string extension)
        {
            string simpleDate = $"{date.Year}{date.Month:00}{date.Day:00}";

            // Removing spaces applies to the whole name, the extension included; "crop" with
            // ".grd" gives crop_, the eight-digit date, then .grd.
            return (detectionType + "_" + simpleDate + extension).Replace(" ", "");
        }

        public static string GetFileName(DateTime date,
            string detectionType, string extension)
        {
            string simpleDate = $"{date.Year}{date.Month:00}{date.Day:00}";

            // CreateMapForDetectionType uses this overload for both its .grd and .kmz, so the two
            // files share a base name.
            return (detectionType + "_" + simpleDate + extension).Replace(" ", "");
        }

        public static string GetKMZTitle(DateTime date, string cropName,
            string detectionType)
        {
            // The crop name is trimmed because it is placed directly before " Coverage % " in the
            // title.
            cropName = cropName.Trim();

            string detectionTypeText = detectionType;
            // "crop" and "weeds" match as case-insensitive prefixes; the other names must match
            // exactly, ignoring case, and anything unmatched becomes the raw detection type plus "
            // Coverage % ". Example: "Weeds" gives "All Weeds Coverage % " followed by the date as
            // year/month/day.
            if (detectionType.ToLowerInvariant().StartsWith("crop"))
            {
                detectionTypeText = cropName + " Coverage % ";
            }
            else if (detectionType.ToLowerInvariant().StartsWith("weeds"))
            {
                detectionTypeText = "All Weeds Coverage % ";
            }
            else if (detectionType.ToLowerInvariant() == "plantspera" ||
                detectionType.ToLowerInvariant() == "plants/acre")
            {
                detectionTypeText = "10,000 Plants/Acre ";
            }
            else if (detectionType.ToLowerInvariant() == "plantsperf" ||
                detectionType.ToLowerInvariant() == "plantspers" ||
                detectionType.ToLowerInvariant() == "plants/sqft")
            {
                detectionTypeText = "Plants/Sqft ";
            }
            else if (detectionType.ToLowerInvariant() == "plantsperl" ||
                detectionType.ToLowerInvariant() == "plants/linear ft")
            {
                detectionTypeText = "Plants/Linear Ft ";
            }
            else if (detectionType.ToLowerInvariant() == "plantspace")
            {
                detectionTypeText = "Plant Spacing ";
            }
            else if(detectionType.ToLowerInvariant() == "plantcount")
            {
                detectionTypeText = "Plant Count ";
            }
            else if(detectionType.ToLowerInvariant() == "plantinrow")
            {
                detectionTypeText = "Plants In Rows";
            }
            else
            {
                detectionTypeText += " Coverage % ";
            }

            return detectionTypeText + date.Year + "/" +
                date.Month.ToString("00") + "/" + date.Day.ToString("00");
        }

        public static string GetOutputDirectory(string fieldPath, DateTime date, string extension)
        {
            // Lowercasing lets ".KMZ" go under MobileApp too.
            extension = extension.ToLowerInvariant();
            string outDir = string.Empty;

            // A blank fieldPath leaves outDir empty, so the result is a relative path starting at
            // MobileApp or ELNOREX.
            if (!string.IsNullOrWhiteSpace(fieldPath))
            {
                outDir = fieldPath;
            }

            if (extension == ".kmz")
            {
                outDir = Path.Combine(outDir, "MobileApp");
            }

            // For example, a .kmz for a 2024 date goes to fieldPath/MobileApp/ELNOREX/2024. Other
            // extensions skip MobileApp.
            outDir = Path.Combine(outDir, "ELNOREX", date.Year.ToString());
            return outDir;
        }

        public static bool IsGreaterThan(float value, float threshold)
        {
            // NaN never counts as greater, which lets ClampExtremeOutliers leave NaN cells alone.
            return !float.IsNaN(value) && (value > threshold);
        }
        public static float CalculatePercentile(IEnumerable<float> sequence, double percentile)
        {
            // NaN values are removed before sorting, so they do not count toward N.
            float[] elements =
                sequence.Where(n => !float.IsNaN(n)).OrderBy(n => n).ToArray();

            int N = elements.Length;
            if (N == 0)
            {
                // Same as the Excel PERCENTILE
                return float.NaN;
            }

            // The rank is interpolated linearly between the two nearest sorted values. Example:
            // 10, 20, 30, 40, 50 at 0.95 gives n2 = 3.8, n = 3, d = 0.8 and 40 + 0.8 × 10 = 48.
            double n2 = (N - 1) * percentile;

            // A percentile of 0 or less returns the minimum and one of 1 or more returns the
            // maximum, so out-of-range inputs never index outside the array.
            if (n2 <= 0)
            {
                // Same as the Excel PERCENTILE
                return elements[0];
            }
            else if (n2 >= N - 1)
            {
                // Same as the Excel PERCENTILE
                return elements[N - 1];
            }
            else
            {
                int n = (int)n2;
                float d = (float)(n2 - n);
                return elements[n] + d * (elements[n + 1] - elements[n]);
            }
        }

        public static bool IsGreaterThan2(double value, double threshold)
        {
            // Unlike the float version this also rejects negative values, which matters only for a
            // negative threshold: value -1 against threshold -5 gives false.
            return !double.IsNaN(value) && (value > threshold) && value >= 0;
        }

        public static double CalculatePercentile2(IEnumerable<double> sequence, double percentile)
        {
            double[] elements =
                sequence.Where(n => !double.IsNaN(n)).OrderBy(n => n).ToArray();

            int N = elements.Length;
            if (N == 0)
            {
                // Same as the Excel PERCENTILE
                return double.NaN;
            }

            // Same ranking as the float version in double precision; with one element N - 1 is 0,
            // so n2 is 0 and that element is returned.
            double n2 = (N - 1) * percentile;

            if (n2 <= 0)
            {
                // Same as the Excel PERCENTILE
                return elements[0];
            }
            else if (n2 >= N - 1)
            {
                // Same as the Excel PERCENTILE
                return elements[N - 1];
            }
            else
            {
                int n = (int)n2;
                double d = n2 - n;
                return elements[n] + d * (elements[n + 1] - elements[n]);
            }
        }



        /// <summary>
        /// Use the 99% percentile to set the maximum float value of this.float array.
        /// </summary>
        /// <param name="mapData"></param>
        public static float[] ClampExtremeOutliers(float[] mapData, double percentile = 0.99)
        {
            // Values above the threshold are lowered to it in place and the same array is
            // returned, so the caller's array changes. Example: 10 to 50 in steps of 10 at 0.95
            // gives 48, so 50 becomes 48. If every value is NaN the threshold is NaN, no
            // comparison passes, and nothing changes.
            float maximumExpectedValue =
                CalculatePercentile(mapData.Where(n => !float.IsNaN(n)), percentile);

            for (int i = 0; i < mapData.Length; i++)
            {
                if ((!float.IsNaN(mapData[i])) && IsGreaterThan(mapData[i], maximumExpectedValue))
                {
                    mapData[i] = maximumExpectedValue;
                }
            }

            return mapData;
        }




        /// <summary>
        /// Builds lookup points from map records, keeping only the first record at each exact UTM
        /// coordinate pair.
        /// </summary>
        public static NorthingEastingPoints GenerateNorthingEastingElnoRex(
            List<ElnoRexMapPoint> mapPoints, string detectionType)
        {
            var northingEasting = new NorthingEastingPoints();

            // Track seen coordinates to avoid duplicates
            var seenCoordinates = new System.Collections.Concurrent.ConcurrentDictionary<(double, double), bool>();

            foreach (var record in mapPoints)
            {
                // Exclude invalid plant stand data from density maps.
                bool isPlantDensity = detectionType == "plantspera" || detectionType == "plantsperf";
                if (isPlantDensity && record != null && record.DetectionTypeValue <= 0 &&
                    record.PlantStandDataInvalid)
                {
                    continue;
                }

                // The key compares exact doubles, so two records a fraction of a metre apart are
                // both kept.
                var coordinateKey = (record.LatitudeUtm, record.LongitudeUtm);

                WorkingNorthingEastingLookupPoint point = new WorkingNorthingEastingLookupPoint()
                {
                    latitude = record.Latitude,
                    longitude = record.Longitude,
                    value = record.DetectionTypeValue,
                    easting = record.LongitudeUtm,
                    northing = record.LatitudeUtm
                };

                // Location likely has multiple images, and we've already included this 
                // location.
                if (!seenCoordinates.TryAdd(coordinateKey, true))
                {
                    continue; // Skip duplicate coordinates
                }

                // Points keep the order of mapPoints.
                northingEasting.Add(point);
            }

            // Runs once, after every point has been added.
            northingEasting.InitializeNorthingEastingDict();

            return northingEasting;
        }

        /// <summary>
        /// Interpolates a value at every elevation-grid cell inside the image mask from the
        /// Delaunay triangle around that cell and the values at its three corners, then clamps
        /// values above the 95th percentile and wraps the result in a georeferenced grid.
        /// </summary>
        public static Grid CreateGridForDetectionType(NorthingEastingPoints northingEastingPoints,
            GrdFile elevationGrid,
            int utmZoneNumber, bool isNorthernHemisphere, int imageSpacing)
        {
            // This returns an object that has the minimal piecewise-linear description
            // of surface in three dimensions.
            var mesh = DelaunayTriangleMeshCalculator.CalcDelaunayTriangleMesh(northingEastingPoints.Points());

            double imageSpacingMeters = CropRecordsPCL.Helper.UnitConversion.ConvertUnits(imageSpacing, "feet", "m");
            // Ratio of image spacing to grid cell width handed to CreateMask; 65 ft (19.812 m)
            // over 2 m cells gives about 9.9.
            double coveragePercentage = (imageSpacingMeters) / elevationGrid.Xres;
            SKBitmap imageMask = ElnoRexGridLoader.CreateMask(mesh, elevationGrid, coveragePercentage, imageSpacingMeters);
            // The output has one entry per elevation cell, and every entry is written below,
            // either with a value or with NaN.
            float[] mapValues = new float[elevationGrid.Nx * elevationGrid.Ny];
            float[] elevationGridPoints = elevationGrid.Map.GetMapValues();
            SKColor[] imageMaskPixels = imageMask.Pixels;

            // Cache for triangle lookups to avoid repeated searches
            var triangleCache = new System.Collections.Concurrent.ConcurrentDictionary<(double, double), (double, double, double, double, double, double)>();

            // Convert mesh.Triangles to a dictionary for easier
            // lookup.
            var vertexToTriangles = MeshTriangleFinder.PreprocessMesh(mesh);

            // Rows run in parallel; each iteration writes only its own output row, and the mesh
            // and lookup structures are only read.
            Parallel.For(0, elevationGrid.Ny, new ParallelOptions(),  y =>
            {
                // Inner loop
                for (int x = 0; x < elevationGrid.Nx; x++)
                {
                    double currentEasting = elevationGrid.Xlo + (elevationGrid.Xres * x);
                    double currentNorthing = elevationGrid.Ylo + (elevationGrid.Yres * y);

                    // A cell gets a value only if the elevation grid has data there and the mask
                    // pixel is exactly white; both arrays are indexed as y * Nx + x, so the mask
                    // must match the elevation grid's size and row order.
                    if (Math.Abs(elevationGridPoints[(y * elevationGrid.Nx) + x] - NullValue3D) > Epsilon &&
                        imageMaskPixels[(y * elevationGrid.Nx) + x] == SKColors.White)
                    {
                        // Create cache key
                        (double, double) cacheKey = (
                            currentEasting,
                            currentNorthing);

                        // Check cache first
                        (double, double, double, double, double, double) closestTriangle;
                        if (!triangleCache.TryGetValue(cacheKey, out closestTriangle))
                        {
                            // Close to point inside a triangle, get something close not using
                            // the blighted out triangle edges.
                            // This is thread safe because there is no updates to mesh. (In this loop)
                            closestTriangle = MeshTriangleFinder.FindTriangleThatContainsParallel(mesh, vertexToTriangles, currentEasting, currentNorthing);

                            // Still thread safe, since concurrent dictionary is store result.
                            lock (triangleCache)
                            {
                                triangleCache[cacheKey] = closestTriangle;
                            }
                        }

                        // Unpack the triangle values.
                        (double v10, double v11, double v20, double v21, double v30, double v31) = closestTriangle;
                        // Each pair in the triangle tuple is read as northing first, then easting.
                        double northing1 = v10;
                        double easting1 = v11;
                        double northing2 = v20;
                        double easting2 = v21;
                        double northing3 = v30;
                        double easting3 = v31;

                        // Find Z values for these triangles.
                        double z1 = northingEastingPoints.FindValueOfNorthingEasting(easting1, northing1); // triangle1
                        double z2 = northingEastingPoints.FindValueOfNorthingEasting(easting2, northing2); // triangle2
                        double z3 = northingEastingPoints.FindValueOfNorthingEasting(easting3, northing3); // triangle3

                        // Interpolate triangle and assign outlier free value.
                        double currentValue = ShapeFile.FindZGivenXY(northing1, easting1, z1,
                            northing2, easting2, z2,
                            northing3, easting3, z3,
                            currentEasting, currentNorthing);

                        // Rows are written in reverse order, so input row y lands in row Ny - y -
                        // 1; with Ny = 100, row 0 becomes row 99.
                        mapValues[((elevationGrid.Ny - y - 1) * elevationGrid.Nx) + x] = (float)currentValue;
                    }
                    else
                    {
                        mapValues[((elevationGrid.Ny - y - 1) * elevationGrid.Nx) + x] = float.NaN;
                    }
                } // Matches inner-Loop
            }); // Matches the outer Loop

            // Values above the 95th percentile are lowered in place; NaN cells stay NaN.
            float[] smoothedMapValues = ClampExtremeOutliers(mapValues, 0.95);

            FloatMap largeMap = new FloatMap(elevationGrid.Nx, elevationGrid.Ny, smoothedMapValues);

            LatLngUTMConverter converter = new LatLngUTMConverter();

            // The grid corners are converted to latitude and longitude with the given zone and
            // hemisphere to fill the GPS bounds below.
            CRLatLon lowerLeftLatLon = converter.convertUtmToLatLng(elevationGrid.Xlo, elevationGrid.Ylo, utmZoneNumber, isNorthernHemisphere);
            CRLatLon upperRightLatLon = converter.convertUtmToLatLng(elevationGrid.Xhi, elevationGrid.Yhi, utmZoneNumber, isNorthernHemisphere);

            Grid gridResult = largeMap.CreateGrid(elevationGrid.Ylo, elevationGrid.Xlo, elevationGrid.Xres);
            // A NaN null value matches the NaN written for cells outside the mask or the field.
            gridResult.NullValueFloat = float.NaN;
            GridUTMFromLatLon.SetUTM(gridResult, lowerLeftLatLon.Lat, lowerLeftLatLon.Lon);
            gridResult.DecimalPrecision = 1.0;
            gridResult.Units = "percent";
            gridResult.LegendSettings.ColorMap = GridColorMapTypes.CustomElnoRexBrownToGreen;
            gridResult.GridGdw.Units = "percent";
            gridResult.YhiGPS = upperRightLatLon.Lat;
            gridResult.YloGPS = lowerLeftLatLon.Lat;
            gridResult.XhiGPS = upperRightLatLon.Lon;
            gridResult.XloGPS = lowerLeftLatLon.Lon;
            // Runs last, on the grid with all its metadata set.
            GridAveragerSinglePointsFilter.AverageInSinglePointsOrSingleLinesParallel(gridResult);
            return gridResult;
        }

        /// <summary>
        /// Returns false when fewer than three distinct points remain, since a triangle needs three
        /// vertices, or when no point fabric can be built from the saved grid; otherwise true once
        /// the KMZ is written.
        /// </summary>
        private static bool CreateMapForDetectionType(List<ElnoRexMapPoint> elnoRexMapPoints,
            GrdFile elevationGrid, int utmZoneNumber, bool isNorthernHemisphere,
            int imageSpacing, string cropGroup, string detectionType, DateTime date, bool isUtmZoneOverride, List<CropRecordsPCL.ElnoRex.ZoneStatistics> zoneStatistics, DisposableTempFilesFolder disposableTempFilesFolder)
        {
            NorthingEastingPoints northingEastingPoints =
                GenerateNorthingEastingElnoRex(elnoRexMapPoints, detectionType);
            if (northingEastingPoints.Count < 3)
            {
                return false;
            }

            Grid grid = CreateGridForDetectionType(northingEastingPoints, elevationGrid,
                utmZoneNumber, isNorthernHemisphere, imageSpacing);
            // The value range is recomputed before smoothing over a distance of 1.5 cells in each
            // direction.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHighParallel(grid);
            grid = GridSmoother.CloneAndSmoothXByX(grid, true, 1.5 * grid.XResolution, 1.5 * grid.YResolution);
            // Both files live in the temporary folder and share the base name from GetFileName.
            string gridFile = Path.Combine(disposableTempFilesFolder.FolderPath, GetFileName(date, detectionType, ".grd"));
            string kmzFile = Path.Combine(disposableTempFilesFolder.FolderPath, GetFileName(date, detectionType, ".kmz"));

            GridSaver.SaveGrid(grid, gridFile, false);

            // Coverage is grid cells with a value divided by elevation cells with data, times 100,
            // stored on the first zone statistics entry, so the list must hold at least one entry
            // when both counts are positive. Example: 4500 of 6000 gives 75.
            var validDataPoints = grid.Points.Count(x => !double.IsNaN(x.Value));
            var totalField = elevationGrid.Map.GetMapValues()
                .Count(x => Math.Abs(x - NullValue3D) > 0.001f);
            if (validDataPoints > 0 && totalField > 0)
            {
                double percentagefieldCoverage = (double)validDataPoints / totalField;
                zoneStatistics[0].OverlayFieldPercentCoverage = percentagefieldCoverage * 100;
            }

            string kmlTitle = GetKMZTitle(date, cropGroup, detectionType);

            string outPath = Path.GetDirectoryName(gridFile);
            string grdFilename = Path.GetFileName(gridFile);
            string kmzOutFile = Path.GetFileName(kmzFile);
            string basename = Path.GetFileNameWithoutExtension(gridFile);

            // The GrdFile is built from the folder and name of the .grd saved above, so SaveGrid
            // has to run first.
            GrdFile outGrid = new GrdFile(outPath, grdFilename, kmzOutFile);
            if (outGrid.CreatePointFabric())
            {
                outGrid.pointfabric.LoadUTM(utmZoneNumber, isNorthernHemisphere);
                outGrid.units = string.Empty;
                // The KMZ takes its title from GetKMZTitle and receives the zone statistics,
                // including the coverage just set; the UTM flag passed is the negation of
                // isUtmZoneOverride.
                KMZCreator.CreateKmz(outGrid,
                    disposableTempFilesFolder.FolderPath,
                        false, basename,
                        new GridLegendSettings()
                        {
                            ColorMap = GridColorMapTypes.Unknown
                        },
                        string.Empty, "ElnoRex10EqualIntervals",
                        kmlTitle,
                        !isUtmZoneOverride, utmZoneNumber,
                        zoneStatistics);

                return true;
            }
            else
            {
                return false;
            }
        }

        public static List<CropRecordsPCL.ElnoRex.ZoneStatistics> GenerateMap(Dictionary<string, List<ElnoRexMapPoint>> elnoRexMapPointsDict,
            GrdFile elevationGrid,
            int utmZoneNumber, bool isNorthernHemisphere, int imageSpacing,
            string cropGroup, string detectionType, DateTime dateEnd,
            bool isUtmZoneOverride,
            DisposableTempFilesFolder disposableTempFilesFolder, bool clamp = true, bool isPlantStand = false)
        {
            // Returns null when the dictionary has no points for this detection type.
            if (!elnoRexMapPointsDict.TryGetValue(detectionType, out List<ElnoRexMapPoint> elnoRexMapPoints))
            {
                return null;
            }

            // Statistics come from all points of this type, computed before the map is built.
            List<CropRecordsPCL.ElnoRex.ZoneStatistics> zoneStatistics = ZoneStatisticsHelper.GenerateZoneStatisticsFromPoints(elnoRexMapPoints, 0.95, clamp, isPlantStand);
            // The result of map creation is not checked, so the statistics are returned even when
            // no KMZ was written.
            CreateMapForDetectionType(elnoRexMapPointsDict[detectionType],
                elevationGrid, utmZoneNumber, isNorthernHemisphere, imageSpacing,
                cropGroup, detectionType, dateEnd, isUtmZoneOverride,
                zoneStatistics, disposableTempFilesFolder);

            return zoneStatistics;
        }

        /// <summary>
        /// Turns processing results into map points, keeping only results that deserialize, carry
        /// an image ID and match an image in allImagesDict.
        /// </summary>
        public static List<ElnoRexMapPoint> GetMapPointData(List<ElnoRexImageProcessingRequestModel> processingResults, Dictionary<Guid, ElnoRexImageRecord> allImagesDict)
        {
            ConcurrentBag<ElnoRexMapPoint> elnoRexMapPoints = new ConcurrentBag<ElnoRexMapPoint>();

            // Check if there are both NarrowLeaf and PlantStand results, and remove NarrowLeaf if so
            var hasNarrowLeaf = processingResults.Any(r => r.AiModelType == "NarrowLeaf");
            var hasPlantStand = processingResults.Any(r => r.AiModelType == "PlantStand");
            // The NarrowLeaf entries are removed from the caller's own list, so the change is
            // visible after return.
            if (hasNarrowLeaf && hasPlantStand)
            {
                processingResults.RemoveAll(r => r.AiModelType == "NarrowLeaf");
            }

            // Deserialization and grouping run in parallel, and the ConcurrentBag collects points
            // from all threads, so the returned order does not follow processingResults.
            Parallel.ForEach(processingResults, new ParallelOptions(), x =>
            {
                var processedResult = ElnoRexDeserializeHelper.DeserializeElnoRexImageProcessingResult(x);
                if (processedResult == null || string.IsNullOrWhiteSpace(processedResult.ElnoRexImageID))
                {
                    return;
                }

                // new Guid throws FormatException on an ID that is not a valid GUID, and
                // Parallel.ForEach surfaces it as an AggregateException.
                allImagesDict.TryGetValue(new Guid(processedResult.ElnoRexImageID), out var elnoRexImage);
                if (elnoRexImage == null)
                {
                    return;
                }

                // GroupDetectionTypes adds its points into the shared bag.
                ZoneStatisticsHelper.GroupDetectionTypes(processedResult.AIModels, elnoRexImage, elnoRexMapPoints);
            });

            return elnoRexMapPoints.ToList();
        }

    }
}

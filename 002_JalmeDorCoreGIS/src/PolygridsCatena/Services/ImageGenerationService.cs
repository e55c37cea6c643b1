/*
 * Renders an InterpolationResult grid as a PNG heat map with SkiaSharp, then writes the same
 * interpolated values into a .grd file beside it. GenerateSurfaceMap lays out a plot rectangle and
 * calls the drawing helpers in a fixed order, so later layers (sample points, axes, colorbar,
 * title) paint over the colored surface. The drawing helpers take their coordinate range from the
 * minimum and maximum of GridX and GridY, sample through BilinearInterpolate and color through
 * GetColorForValue, which maps MinValue..MaxValue onto a red-yellow-green ramp. After the PNG is
 * saved, the interpolation is resampled over the polygrid raster's latitude/longitude extent,
 * overlaid onto a float raster built from the supplied GrdFile, and saved with its components.
 */
using SkiaSharp;
using JalmeDor.Core.GIS.PolygridsCatena.Models;
using JalmeDor.Core.GIS.Rasters;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators;
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeDor.Core.GIS.Models.Rasters;

namespace JalmeDor.Core.GIS.PolygridsCatena.Services
{
    public class ImageGenerationService
    {
        /// <summary>
        /// Min and Max on GridX or GridY throw InvalidOperationException when those sequences are
        /// empty, so an empty interpolation grid fails before anything is written.
        /// </summary>
        public void GenerateSurfaceMap(CropRecordsPCL.GIS.MultiKMZExport.GrdFile swatMapGrdFile,
            GeoRaster<GIS.Models.Polygrids.PolygridCell> polygridGeoRaster,
            InterpolationResult interpolationResult, List<PointData> originalPoints, string outputPath, int width = 900, int height = 700)
        {
            using (var surface = SKSurface.Create(new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Premul)))
            {
                // SKSurface.Create returns null instead of throwing when it cannot allocate the
                // surface, so this check turns that into an exception before Canvas is touched.
                if (surface == null)
                {
                    throw new InvalidOperationException("Failed to create SkiaSharp surface. This may be due to missing native libraries.");
                }

                var canvas = surface.Canvas;
                canvas.Clear(SKColors.White);

                // With the default 900x700 image the plot rectangle starts at (80,60) and is
                // 900-80-120 = 700 pixels wide and 700-60-60 = 580 tall; the 120-pixel right
                // margin holds the colorbar and its labels, the 80-pixel left margin the northing
                // labels.
                int margin = 80;
                int plotLeft = margin;
                int plotTop = 60;
                int plotWidth = width - margin - 120;
                int plotHeight = height - plotTop - 60;

                DrawInterpolatedSurface(canvas, interpolationResult, plotLeft, plotTop, plotWidth, plotHeight);
                DrawOriginalPoints(canvas, originalPoints, interpolationResult, plotLeft, plotTop, plotWidth, plotHeight);
                DrawAxesAndLabels(canvas, interpolationResult, plotLeft, plotTop, plotWidth, plotHeight);
                // The colorbar begins 20 pixels right of the plot, at x = 800 for the defaults,
                // and is 30 pixels wide.
                DrawColorbar(canvas, interpolationResult, plotLeft + plotWidth + 20, plotTop, 30, plotHeight);
                DrawTitle(canvas, "Smooth continuous surface from 'final' (RBF)", width);

                using (var image = surface.Snapshot())
                using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                using (var stream = System.IO.File.Create(outputPath))
                {
                    // The PNG is written before the raster work below, so an exception there still
                    // leaves the image file on disk.
                    data.SaveTo(stream);

                    // This resampling follows the polygrid raster's own cell layout, not the image
                    // pixels.
                    var geoRaster = CreateGeoRasterMap(polygridGeoRaster, interpolationResult, width, height);

                    var nutrientGrdFile = CreateNutrientGrdFileFromGeoRaster(swatMapGrdFile, geoRaster);
                    // ChangeExtension replaces only the extension, so "out/map.png" gives
                    // "out/map.grd" in the same folder.
                    var grdFileSavePath = System.IO.Path.ChangeExtension(outputPath, ".grd");
                    CropRecordsPCL.GIS.MultiKMZExport.GrdFileSaver.SaveAllComponents(nutrientGrdFile, grdFileSavePath);
                    Console.WriteLine($"🖼️  Surface map successfully saved to: {outputPath}");
                }
            }
        }

        /// <summary>
        /// Converts the source grid to a float raster, samples the interpolated raster onto it, and
        /// returns a copy of the source grid's structure carrying the resulting cells.
        /// </summary>
        private static CropRecordsPCL.GIS.MultiKMZExport.GrdFile CreateNutrientGrdFileFromGeoRaster(
           CropRecordsPCL.GIS.MultiKMZExport.GrdFile swatMapGrdFile,
           GeoRaster<float> geoRaster)
        {
            var swatFloatRaster = RasterBuilders.ToFloatGeoRaster2(swatMapGrdFile);

            RasterIntersectionApplierFloat.ApplySampledOverlay<float>(swatFloatRaster, geoRaster);

            // The cells of swatFloatRaster as they stand after the overlay call become the new
            // map; swatMapGrdFile is only passed to CloneStructureAndReplaceMap, not modified in
            // this method.
            var nutrientGrdFile = swatMapGrdFile.CloneStructureAndReplaceMap(swatFloatRaster.Raster.Cells);
            return nutrientGrdFile;
        }

        /// <summary>
        /// Creates one grid per entry in nutrients, each a structural clone of elevationGrid, and
        /// returns them in the same order as the names.
        /// </summary>
        private List<CropRecordsPCL.GIS.MultiKMZExport.GrdFile> CreateNutrientGrids(
            CropRecordsPCL.GIS.MultiKMZExport.GrdFile elevationGrid,
            List<string> nutrients,
            int utmZoneNumber, bool isNorthernHemisphere,
            GeoRaster<uint> cleanSwatMapGeoRaster,
            List<CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator.ConsolidatedSoilTestResult>[] featureResults,
            List<NetTopologySuite.Geometries.Prepared.IPreparedGeometry> preparedGeometryFeatures)
        {
            var nutrientGrids = new List<CropRecordsPCL.GIS.MultiKMZExport.GrdFile>();
            var nutrientValuesList = new List<float[]>();

            // Create nutrient grids
            foreach (var nutrient in nutrients)
            {
                var nutrientGrid = elevationGrid.CloneStructure();
                // The name "OrderID" is compared exactly and case-sensitively; that grid gets
                // units "SampleID" and every other grid an empty units string.
                if (nutrient == "OrderID")
                {
                    nutrientGrid.units = "SampleID";
                }
                else
                {
                    nutrientGrid.units = string.Empty;
                }

                nutrientGrids.Add(nutrientGrid);
                nutrientValuesList.Add(nutrientGrid.Map.GetMapValues());
            }

            var converter = new CropRecordsPCL.GIS.LatLngUTMConverter();

            var elevationFloatRaster = RasterBuilders.ToFloatGeoRaster(elevationGrid);

            // The absolute Y resolution is used as the northing step, so rows are walked south to
            // north from Ylo whatever the sign of Yres.
            float resolutionMeters = Math.Abs(elevationGrid.Yres);

            // Iterate through pixels
            float[] elevationValues = elevationGrid.Map.GetMapValues();

            for (int j = 0; j < elevationGrid.Ny; j++)
            {
                // Row j = 0 lies at Ylo; with a 10 m resolution row 3 lies at Ylo + 30.
                double northing = elevationGrid.Ylo + (resolutionMeters * j);

                for (int i = 0; i < elevationGrid.Nx; i++)
                {
                    // Values are row-major: for Nx = 200, cell (i = 5, j = 2) is at index 405.
                    int idx = j * elevationGrid.Nx + i;
                    var elevation = elevationValues[idx];
                    // The grid's no-data marker is compared exactly. Those cells
                    // are skipped and keep the value they had when cloned.
                    if (elevation == NullNormalizer.StandardNull)
                    {
                        continue;
                    }

                    var llaCoords = new CropRecordsPCL.SRVectorD3(
                        elevationGrid.Xlo + (elevationGrid.Xres * i),
                        northing,
                        0.0
                        );

                    // The row passed for sampling is mirrored as Ny - j - 1 because j counts from
                    // the south; for Ny = 100, j = 0 samples row 99.
                    if (RasterIntersectionApplier.TrySampleOverlay(i, elevationGrid.Ny - j - 1, elevationFloatRaster, cleanSwatMapGeoRaster, out var swatValue))
                    {
                        // Cells whose SWAT value is zero or negative are skipped.
                        if (swatValue <= 0)
                        {
                            continue;
                        }
                        else
                        {
                            var latLng = converter.convertUtmToLatLng(llaCoords.X, llaCoords.Y, utmZoneNumber, isNorthernHemisphere);
                        }
                    }
                }
            }

            return nutrientGrids;
        }

        /// <summary>
        /// Fills a float raster that has the polygrid raster's width, height and bounds with one
        /// interpolated value per cell.
        /// </summary>
        private GeoRaster<float> CreateGeoRasterMap(
    GeoRaster<GIS.Models.Polygrids.PolygridCell> polygridGeoRaster,
    InterpolationResult result,
    int width, int height)
        {
            GeoRaster<float> geoRasterMap = new GeoRaster<float>(
                polygridGeoRaster.Raster.Width,
                polygridGeoRaster.Raster.Height,
                polygridGeoRaster.LatitudeNorth, // North
                polygridGeoRaster.LatitudeSouth, // South  
                polygridGeoRaster.LongitudeWest, // West
                polygridGeoRaster.LongitudeEast  // East
                );

            for (int col = 0; col < polygridGeoRaster.Raster.Width; col++)
            {
                for (int row = 0; row < polygridGeoRaster.Raster.Height; row++)
                {
                    // Each cell is sampled at its west and south edge in degrees: with West 10,
                    // East 14 and Width 4, column 3 samples longitude 13, and row 0 samples
                    // LatitudeSouth. BilinearInterpolate scales these against the GridX/GridY
                    // bounds and clamps anything outside them to the grid edge.
                    double x = polygridGeoRaster.LongitudeWest + ((polygridGeoRaster.LongitudeEast - polygridGeoRaster.LongitudeWest) / polygridGeoRaster.Raster.Width) * col;
                    double y = polygridGeoRaster.LatitudeSouth + ((polygridGeoRaster.LatitudeNorth - polygridGeoRaster.LatitudeSouth) / polygridGeoRaster.Raster.Height) * row;
                    double interpolatedValue = BilinearInterpolate(result, x, y);
                    // Row-major storage: index = row * Width + col.
                    geoRasterMap.Raster.Cells[row * polygridGeoRaster.Raster.Width + col] = (float)interpolatedValue;
                }
            }

            return geoRasterMap;
        }

        /// <summary>
        /// Colors every plot pixel by sampling the interpolation at the matching grid coordinate
        /// and painting a 1x1 rectangle; a new SKPaint is created and disposed for each pixel.
        /// </summary>
        private void DrawInterpolatedSurface(SKCanvas canvas, InterpolationResult result,
            int left, int top, int width, int height)
        {
            // Calculate the geographic bounds
            double geoMinX = result.GridX.Min();
            double geoMaxX = result.GridX.Max();
            double geoMinY = result.GridY.Min();
            double geoMaxY = result.GridY.Max();

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    // Convert pixel coordinates to geographic coordinates
                    // Note: Y axis is flipped (0 at top in pixels, maxY at top geographically)
                    double geoX = geoMinX + (geoMaxX - geoMinX) * x / width;
                    // Pixel y = 0 maps to geoMaxY, putting north at the top; x = width would reach
                    // geoMaxX, but the loop stops one pixel short.
                    double geoY = geoMaxY - (geoMaxY - geoMinY) * y / height; // Flip Y

                    // Interpolate value at this geographic coordinate
                    double value = BilinearInterpolate(result, geoX, geoY);
                    var color = GetColorForValue(value, result.MinValue, result.MaxValue);

                    using var paint = new SKPaint { Color = color, Style = SKPaintStyle.Fill };
                    // Draw 1x1 rectangle for smooth appearance
                    canvas.DrawRect(left + x, top + y, 1, 1, paint);
                }
            }
        }

        /// <summary>
        /// Interpolates result.Values, whose first index runs along GridX and second along GridY.
        /// The query point is scaled linearly from the GridX/GridY min-max range onto index space
        /// and clamped, so points outside the range take edge values.
        /// </summary>
        private double BilinearInterpolate(InterpolationResult result, double x, double y)
        {
            int gridWidth = result.Values.GetLength(0);
            int gridHeight = result.Values.GetLength(1);

            // Map from geographic coordinates to grid indices
            double geoMinX = result.GridX.Min();
            double geoMaxX = result.GridX.Max();
            double geoMinY = result.GridY.Min();
            double geoMaxY = result.GridY.Max();

            // Convert geographic coordinates to grid indices
            double gridX = (x - geoMinX) / (geoMaxX - geoMinX) * (gridWidth - 1);
            // Example: 11 columns over GridX 0..100 and x = 37 give gridX = 0.37 * 10 = 3.7.
            double gridY = (y - geoMinY) / (geoMaxY - geoMinY) * (gridHeight - 1);

            // Clamp to valid range
            gridX = Math.Max(0, Math.Min(gridWidth - 1, gridX));
            // Clamping also keeps the neighbour indices valid; at the far edge gridX = gridWidth -
            // 1, so x1 equals x0 and dx is 0.
            gridY = Math.Max(0, Math.Min(gridHeight - 1, gridY));

            // For gridX = 3.7: x0 = 3, x1 = 4, dx = 0.7.
            int x0 = (int)Math.Floor(gridX);
            int x1 = Math.Min(x0 + 1, gridWidth - 1);
            int y0 = (int)Math.Floor(gridY);
            int y1 = Math.Min(y0 + 1, gridHeight - 1);

            double dx = gridX - x0;
            double dy = gridY - y0;

            double v00 = result.Values[x0, y0];
            double v01 = result.Values[x0, y1];
            double v10 = result.Values[x1, y0];
            double v11 = result.Values[x1, y1];

            // Blends along x at both neighbour rows, then along y; with dx = 0.7, v0 = 0.3 * v00 +
            // 0.7 * v10.
            double v0 = v00 * (1 - dx) + v10 * dx;
            double v1 = v01 * (1 - dx) + v11 * dx;

            return v0 * (1 - dy) + v1 * dy;
        }

        /// <summary>
        /// Draws each input sample as a circle of radius 3 pixels, filled with its value's color
        /// and outlined in black. Positions are not clamped, so points beyond the GridX/GridY range
        /// land outside the plot rectangle.
        /// </summary>
        private void DrawOriginalPoints(SKCanvas canvas, List<PointData> points,
            InterpolationResult result, int left, int top, int width, int height)
        {
            // Calculate the geographic bounds
            double geoMinX = result.GridX.Min();
            double geoMaxX = result.GridX.Max();
            double geoMinY = result.GridY.Min();
            double geoMaxY = result.GridY.Max();

            using var paint = new SKPaint { Style = SKPaintStyle.Fill, IsAntialias = true };

            foreach (var point in points)
            {
                // Convert geographic coordinates to pixel coordinates
                double xPixel = left + (point.X - geoMinX) / (geoMaxX - geoMinX) * width;
                // Northing is inverted: point.Y = geoMinY lands on the plot's bottom edge, top +
                // height.
                double yPixel = top + height - (point.Y - geoMinY) / (geoMaxY - geoMinY) * height; // Flip Y

                // Draw point filled with its value color
                paint.Color = GetColorForValue(point.Value, result.MinValue, result.MaxValue);
                canvas.DrawCircle((float)xPixel, (float)yPixel, 3, paint);

                // Draw black border
                paint.Color = SKColors.Black;
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = 1;
                canvas.DrawCircle((float)xPixel, (float)yPixel, 3, paint);
                // The shared paint goes back to Fill because the next point changes only its color
                // before the filled draw.
                paint.Style = SKPaintStyle.Fill;
            }
        }

        /// <summary>
        /// Writes six evenly spaced tick labels on each axis, at fractions 0, 1/5, ... 1 of the
        /// grid range and rounded to whole units by "F0", then the two axis titles.
        /// </summary>
        private void DrawAxesAndLabels(SKCanvas canvas, InterpolationResult result,
            int left, int top, int width, int height)
        {
            using var paint = new SKPaint { Color = SKColors.Black, TextSize = 12, IsAntialias = true };

            // Calculate geographic bounds
            double geoMinX = result.GridX.Min();
            double geoMaxX = result.GridX.Max();
            double geoMinY = result.GridY.Min();
            double geoMaxY = result.GridY.Max();

            // X-axis labels (Easting)
            for (int i = 0; i <= 5; i++)
            {
                double geoX = geoMinX + (geoMaxX - geoMinX) * i / 5;
                // Integer arithmetic: with width 700 the ticks sit 140 pixels apart.
                int x = left + width * i / 5;
                string label = geoX.ToString("F0");
                canvas.DrawText(label, x - 15, top + height + 20, paint);
            }

            // Y-axis labels (Northing)
            for (int i = 0; i <= 5; i++)
            {
                double geoY = geoMinY + (geoMaxY - geoMinY) * i / 5;
                int y = top + height - height * i / 5;
                string label = geoY.ToString("F0");
                canvas.DrawText(label, left - 60, y + 5, paint);
            }

            // Axis titles
            paint.TextSize = 14;
            canvas.DrawText("Easting", left + width / 2 - 30, top + height + 50, paint);

            // Rotate for Y-axis title
            canvas.Save();
            // Rotating about the title anchor makes the text read bottom-up; Save and Restore
            // confine the rotation to this one DrawText.
            canvas.RotateDegrees(-90, left - 40, top + height / 2);
            canvas.DrawText("Northing", left - 40, top + height / 2 + 30, paint);
            canvas.Restore();
        }

        /// <summary>
        /// Fills the bar one pixel row at a time, from MaxValue at the top toward MinValue at the
        /// bottom, then outlines it and adds six labels.
        /// </summary>
        private void DrawColorbar(SKCanvas canvas, InterpolationResult result,
            int left, int top, int width, int height)
        {
            for (int i = 0; i < height; i++)
            {
                // Row i = 0 gets MaxValue; with height 580 the last row, i = 579, gets MinValue +
                // range/580, one step above MinValue.
                double value = result.MinValue + (result.MaxValue - result.MinValue) * (height - i) / height;
                var color = GetColorForValue(value, result.MinValue, result.MaxValue);

                using var fillPaint = new SKPaint { Color = color, Style = SKPaintStyle.Fill };
                canvas.DrawRect(left, top + i, width, 1, fillPaint);
            }

            // Draw border
            using var borderPaint = new SKPaint { Color = SKColors.Black, Style = SKPaintStyle.Stroke, StrokeWidth = 1 };
            canvas.DrawRect(left, top, width, height, borderPaint);

            // Colorbar labels
            using var paint = new SKPaint { Color = SKColors.Black, TextSize = 12, IsAntialias = true };
            for (int i = 0; i <= 5; i++)
            {
                double value = result.MinValue + (result.MaxValue - result.MinValue) * i / 5.0;
                // Label k shows MinValue + k/5 of the range to one decimal, at the height where
                // that color is drawn; for height 580 labels are 116 pixels apart.
                int y = top + height - height * i / 5;
                string label = value.ToString("F1");
                canvas.DrawText(label, left + width + 5, y + 5, paint);
            }

            // Colorbar title
            canvas.Save();
            // The rotated title is anchored 50 pixels right of the bar, beyond the value labels.
            canvas.RotateDegrees(-90, left + width + 50, top + height / 2);
            canvas.DrawText("final (interpolated)", left + width + 50, top + height / 2 + 50, paint);
            canvas.Restore();
        }

        private void DrawTitle(SKCanvas canvas, string title, int width)
        {
            using var paint = new SKPaint
            {
                Color = SKColors.Black,
                TextSize = 16,
                IsAntialias = true,
                Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyle.Bold)
            };

            // Centered on the full image width using the measured text width, with its baseline 30
            // pixels from the top.
            var textWidth = paint.MeasureText(title);
            canvas.DrawText(title, (width - textWidth) / 2, 30, paint);
        }

        /// <summary>
        /// The value is normalized against minValue..maxValue and clamped to [0,1]; red (255,0,0)
        /// then rises to yellow (255,255,0) at 0.5 and fades to green (0,255,0) at 1.
        /// </summary>
        private SKColor GetColorForValue(double value, double minValue, double maxValue)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                // NaN and infinite values get pure red, the same color as the low end of the ramp.
                return SKColors.Red; // Error color
            }

            // Simple color mapping: red -> yellow -> green
            double normalized = (value - minValue) / (maxValue - minValue);
            // Values outside the range take the end colors.
            normalized = Math.Max(0, Math.Min(1, normalized)); // Clamp to [0,1]

            if (normalized < 0.5)
            {
                // Red to yellow
                double factor = normalized * 2;
                // With range 0..10, value 2.5 normalizes to 0.25, factor 0.5, green = (byte)127.5
                // = 127, giving (255,127,0).
                return new SKColor(255, (byte)(255 * factor), 0);
            }
            else
            {
                // Yellow to green
                double factor = (normalized - 0.5) * 2;
                // With range 0..10, value 7.5 normalizes to 0.75, factor 0.5, red = 127, giving
                // (127,255,0).
                return new SKColor((byte)(255 * (1 - factor)), 255, 0);
            }
        }
    }
}

/*
 * Cleans a zone map image and recolours zone rasters. Cleaning trims the bitmap, then snaps every
 * visible pixel to its zone's standard colour or to transparent. A small-region flood-fill pass
 * runs only when that snapping changed something, and colour islands are removed last with pure
 * blue left untouched. The translation methods push each cell through an IColorTranslator, either
 * in place or on a clone of the map's raster.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using SkiaSharp;
using JalmeDor.Core.GIS.Rasters;
using JalmeDor.Core.GIS.Rasters.ArtifactRemovers;
using System.Drawing;
using JalmeDor.Core.GIS.Rasters.Processing;
using JalmeDor.Core.GIS.KML;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators;
using JalmeDor.Core.GIS.SwatMaps.ColorTranslators;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Models.Rasters;

namespace JalmeDor.Core.GIS.SwatMaps
{
    public static class SwatMapProcessor
    {


        public const int StandardCellSquareRemovalSize = 4;

        public static GeoSKBitmap GetCleanSwatMap(CRKmz swatMap, int pixelSquareRemovalSize, int padding)
        {
            var kmzGeoBitmap = new GeoSKBitmap(swatMap);
            CleanSwatMap(kmzGeoBitmap, pixelSquareRemovalSize, padding);
            return kmzGeoBitmap;
        }

        /// <summary>
        /// Order matters: trimming first means later passes only see the kept area, and the
        /// artifact pass reads zones from colours already snapped to standard ones.
        /// </summary>
        public static void CleanSwatMap(GeoSKBitmap kmzGeoBitmap, int pixelSquareRemovalSize = StandardCellSquareRemovalSize, int padding = 0)
        {
            kmzGeoBitmap.Trim(padding);

            if (UpdateSWATMapToDefaultColors(kmzGeoBitmap) > 0)
            {
                RemoveSWATMapResizeArtifactsFromColorCorrectedSWATMap(kmzGeoBitmap.Bitmap);
            }

            SKColor unReplaceableColor = new SKColor(0, 0, 255);

            // Pure blue (0, 0, 255) is the colour island removal must not replace.
            SKBitmapArtifactRemovers.RemoveColorIslands(kmzGeoBitmap.Bitmap, pixelSquareRemovalSize, unReplaceableColor);
        }


        public static Raster<SKColor> GetColorTranslatedRaster(GeoRaster<SKColor> map, IColorTranslator colorTranslator)
        {
            // Translation is applied to the clone and not to map.Raster itself.
            var translatedRaster = map.Raster.Clone();
            TranslateColors(translatedRaster, colorTranslator);
            return translatedRaster;
        }


        public static void TranslateColors(Raster<SKColor> raster, IColorTranslator colorTranslator)
        {
            for (int i = 0; i < raster.Cells.Length; i++)
            {
                SKColor currentColor = raster.Cells[i];
                raster.Cells[i] = colorTranslator.TranslateColor(currentColor);
            }
        }

        /// <summary>
        /// Visits every cell and flood-fills small regions, meaning regions that do not span three
        /// or more cells in both directions. Size is judged on a snapshot taken before any fill, so
        /// earlier fills do not change which regions count as small. The fills themselves read and
        /// edit the live raster.
        /// </summary>
        private static void RemoveSWATMapResizeArtifactsFromColorCorrectedSWATMap(SKBitmap bitmap)
        {
            SKColor unReplaceableColor = new SKColor(0, 0, 255);

            Raster<SKColor> raster = RasterBuilders.FromBitmap(bitmap);
            Raster<SKColor> redTintCopy = raster.Clone();

            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    var cellLocation = new Point(x, y);

                    //if it is part of a contiguous region that has more than 2 cells in height and more than 2 cells in width then skip
                    CellRegionAnalyzer.CellRegionAnalysisResult<SKColor> cellRegionBeforeFlood = CellRegionAnalyzer.AnalyzeCellRegion(cellLocation, redTintCopy, unReplaceableColor, true);
                    if (cellRegionBeforeFlood.CellIDs.Count == 0)
                    {
                        continue;
                    }

                    // Bounds differences above 1 mean at least three cells across, and a region
                    // that wide and that tall is left as it is.
                    if (cellRegionBeforeFlood.CellIDs.Count > 0 && (cellRegionBeforeFlood.Bounds.Max.X - cellRegionBeforeFlood.Bounds.Min.X > 1)
                        && (cellRegionBeforeFlood.Bounds.Max.Y - cellRegionBeforeFlood.Bounds.Min.Y > 1))
                    {
                        continue;
                    }

                    var cellColor = raster.Cells[y * bitmap.Width + x];

                    int zoneID = SWAT.GetSWATZoneFromColor(cellColor);

                    //does the region have more than one value in the cells that are touching it? If so then flood-fill with the most common value
                    var cellRegion = CellRegionAnalyzer.AnalyzeCellRegion(cellLocation, raster, unReplaceableColor, true);
                    // A zone check runs only when there are exactly two distinct neighbour values
                    // and the region is still small in the live raster; every other case is filled
                    // with the cell's own colour.
                    if (cellRegion.NeighborValuesDistribution.Count == 2 && cellRegion.CellIDs.Count > 0 && !((cellRegion.Bounds.Max.X - cellRegion.Bounds.Min.X > 1)
                        && (cellRegion.Bounds.Max.Y - cellRegion.Bounds.Min.Y > 1)))
                    {
                        bool valueOverLappingZones = false;

                        foreach (SKColor key in cellRegion.NeighborValuesDistribution.Keys)
                        {
                            int neighborZoneID = SWAT.GetSWATZoneFromColor(key);

                            // Example: a cell of zone 3 next to zones 2 and 6 gives |6 − 3| = 3,
                            // so the region takes the first neighbour colour in the distribution's
                            // key order. With neighbours 2 and 4 it keeps its own colour.
                            if (Math.Abs(neighborZoneID - zoneID) > 1)
                            {
                                valueOverLappingZones = true;
                            }
                        }

                        if (valueOverLappingZones)
                        {
                            CellRegionFiller.FloodFillRegion(cellLocation, raster, cellRegion.NeighborValuesDistribution.First().Key);
                        }
                        else
                        {
                            CellRegionFiller.FloodFillRegion(cellLocation, raster, cellColor);
                        }
                    }
                    else
                    {
                        //Flood fill away the random colors in these sections and store the results in the flood filled raster

                        CellRegionFiller.FloodFillRegion(cellLocation, raster, cellColor);
                    }
                }
            }

            // Results reach the bitmap only through this final write of the live raster's cells.
            bitmap.Pixels = raster.Cells;
        }

        /// <summary>
        /// Returns how many pixels changed; CleanSwatMap runs the artifact pass only when this is
        /// above zero.
        /// </summary>
        private static int UpdateSWATMapToDefaultColors(GeoSKBitmap kmzGeoBitmap)
        {
            int colorsUpdated = 0;

            SKColor[] zoneColors = SWAT.GetZoneColors();
            SKColor[] pixels = kmzGeoBitmap.Bitmap.Pixels;

            for (int y = 0; y < kmzGeoBitmap.Bitmap.Height; y++)
            {
                int index = y * kmzGeoBitmap.Bitmap.Width;

                for (int x = 0; x < kmzGeoBitmap.Bitmap.Width; x++)
                {
                    SKColor currentColor = pixels[index + x];

                    if (currentColor.Alpha > 0)
                    {
                        int zoneID = SWAT.GetSWATZoneFromColor(pixels[index + x]);

                        // Visible pixels that map to no zone become transparent and count as
                        // changed.
                        if (zoneID == 0)
                        {
                            pixels[index + x] = SKColors.Transparent;
                            colorsUpdated++;
                            continue;
                        }

                        // zoneColors is indexed directly by zone ID, so it needs an entry for
                        // every ID GetSWATZoneFromColor returns.
                        if (pixels[index + x] != zoneColors[zoneID])
                        {
                            pixels[index + x] = zoneColors[zoneID];
                            colorsUpdated++;
                        }
                    }
                }
            }

            // Edits go to the local array and are assigned back to the bitmap only when at least
            // one pixel changed.
            if (colorsUpdated > 0)
            {
                kmzGeoBitmap.Bitmap.Pixels = pixels;
            }

            return colorsUpdated;
        }
    }
}

using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;
using System.Collections.Generic;
using SkiaSharp;

namespace CropRecordsPCL.GIS.KMZ
{
    /// <summary>
    /// Splits PNG ground overlays larger than the tile edge into a grid of smaller overlays and
    /// writes the result as a separate "_tiled" copy of the map file, leaving the source file
    /// untouched.
    /// </summary>
    public static class KmzTiler
    {
        private const double EPS = 1e-9; // minimum half-extent used when a tile's bounds collapse

        // Overlap in pixels between neighbouring tiles
        private const int TILE_OVERLAP_PX = 2;

        /// <summary>
        /// Returns true when a tiled copy exists or was just written, and false when the file is
        /// missing, holds no KML or has no overlay that needed tiling; with the default of 1019 a
        /// 2500 x 1200 image becomes 3 x 2 tiles.
        /// </summary>
        public static bool TileKmzIfNeeded(string kmzPath, int maxTileEdgePx = 1019)
        {
            if (string.IsNullOrWhiteSpace(kmzPath) || !File.Exists(kmzPath))
                return false; // Nowhere to load

            // An existing "_tiled" file is taken as finished work and is never rebuilt, even if
            // the source has changed since.
            if (File.Exists(Path.Combine(Path.GetDirectoryName(kmzPath) ?? string.Empty,
                                        Path.GetFileNameWithoutExtension(kmzPath) + "_tiled" + Path.GetExtension(kmzPath))))
                return true; // Tiled file already exists, and we're done

            string temporaryDirectory = ExtractKmzToTemp(kmzPath);
            string KmlPath = FindKmlFile(temporaryDirectory);
            if (KmlPath == null)
            {
                CleanupDirectory(temporaryDirectory);
                return false;
            }

            XDocument kmlDoc = XDocument.Load(KmlPath);
            // The namespace is taken from the root's xmlns so that documents using an older KML
            // namespace still match their GroundOverlay elements.
            XNamespace ns = kmlDoc.Root?.Attribute("xmlns")?.Value ?? "http://www.opengis.net/kml/2.2";
            XNamespace gx = "http://www.google.com/kml/ext/2.2";

            // When nothing was tiled, no "_tiled" copy is written, so later calls repeat the
            // extraction and the check.
            if (!ProcessOverlays(kmlDoc, ns, gx, temporaryDirectory, maxTileEdgePx))
            {
                CleanupDirectory(temporaryDirectory);
                return false;
            }

            // The KML must be saved before the folder is zipped, since the archive is built from
            // the extracted directory as it stands on disk.
            SaveTiledKmz(kmlDoc, KmlPath, kmzPath, temporaryDirectory);
            CleanupDirectory(temporaryDirectory);

            return true;
        }

        #region Overlay processing
        // Extract the KMZ into a new temporary directory.
        private static string ExtractKmzToTemp(string kmzPath)
        {
            using var archive = ZipFile.OpenRead(kmzPath);
            // A GUID in the folder name keeps parallel or repeated runs from sharing one
            // extraction directory.
            var tempDir = Path.Combine(Path.GetTempPath(), "kmztemp_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tempDir);

            foreach (var entry in archive.Entries)
            {
                // Entry names may contain ".." or rooted parts, so the full path is resolved
                // before it is compared with the extraction folder.
                var entryPath = Path.GetFullPath(Path.Combine(tempDir, entry.FullName));
                if (!IsWithinDirectory(tempDir, entryPath))
                    continue; // Entry would land outside the extraction folder
                // An entry with an empty Name is a directory entry in the archive.
                if (string.IsNullOrEmpty(entry.Name))
                    Directory.CreateDirectory(entryPath);
                else
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                    entry.ExtractToFile(entryPath, true);
                }
            }
            return tempDir;
        }

        // Check that a path resolves to a location inside the given directory.
        private static bool IsWithinDirectory(string baseDir, string path)
        {
            string basePath = Path.GetFullPath(baseDir);
            // The trailing separator stops a sibling such as "kmztemp_x2" from passing as inside
            // "kmztemp_x".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar))
                basePath += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.Ordinal);
        }

        // Find the main KML file in the extracted KMZ.
        private static string? FindKmlFile(string tempDir)
        {
            // Prefer doc.kml, otherwise take the first KML file found
            var files = Directory.GetFiles(tempDir, "*.kml", SearchOption.AllDirectories);
            if (files.Length == 0)
                return null;
            // When several KML files exist and none is doc.kml, the choice depends on the order
            // the file system returns them in.
            return files.FirstOrDefault(f => string.Equals(Path.GetFileName(f), "doc.kml", StringComparison.OrdinalIgnoreCase))
                   ?? files[0];
        }

        // Iterate over all GroundOverlays in the document, return true if any modified
        private static bool ProcessOverlays(XDocument kmlDoc, XNamespace ns, XNamespace gx, string tempDir, int maxTileEdgePx)
        {
            bool modified = false;
            // ToList takes a snapshot because tiling removes overlays from the document and adds
            // new ones while the loop runs.
            foreach (var overlay in kmlDoc.Descendants(ns + "GroundOverlay").ToList())
            {
                if (TryProcessOverlay(overlay, ns, gx, tempDir, maxTileEdgePx, kmlDoc))
                    modified = true;
            }
            return modified;
        }
        /// <summary>
        /// Corner coordinates in degrees from a LatLonBox, plus its rotation, which is copied
        /// unchanged onto every tile.
        /// </summary>
        private class GeoBounds
        {
            public double North { get; set; }
            public double South { get; set; }
            public double East { get; set; }
            public double West { get; set; }
            public double RotationDeg { get; set; }
        }
        
        // Check if a given GroundOverlay should be tiled, and if so, perform the tiling.
        private static bool TryProcessOverlay(XElement overlay, XNamespace ns, XNamespace gx, string tempDir, int maxTileEdgePx, XDocument kmlDoc)
        {
            string hrefRaw = (string?)overlay.Element(ns + "Icon")?.Element(ns + "href");
            if (string.IsNullOrWhiteSpace(hrefRaw))
                return false;

            string hrefNorm = NormalizeRelativePath(hrefRaw);
            if (!IsValidImageForTiling(hrefNorm))
                return false;

            if (overlay.Element(gx + "LatLonQuad") != null)
                return false; // LatLonQuad overlays are not tiled

            var llb = overlay.Element(ns + "LatLonBox");
            if (llb == null)
                return false;

            if (!TryParseBounds(llb, ns, out GeoBounds bounds))
                return false;

            // The href is checked as written, before any fallback lookup by file name, so a path
            // leading outside the folder is refused.
            if (!IsWithinDirectory(tempDir, Path.Combine(tempDir, hrefNorm.Replace('/', Path.DirectorySeparatorChar))))
                return false;

            // The resolved path can differ from the href when the image is found elsewhere by name
            // alone.
            var absPath = ResolveImagePath(tempDir, hrefNorm);
            if (!IsWithinDirectory(tempDir, absPath) || !File.Exists(absPath))
                return false;

            using var srcBmp = SKBitmap.Decode(absPath);
            if (srcBmp == null)
                return false;

            // An image exactly as large as the tile edge is left whole; one pixel more in either
            // direction gives it a second row or column.
            if (srcBmp.Width <= maxTileEdgePx && srcBmp.Height <= maxTileEdgePx)
                return false; // No tiling needed

            TileAndReplaceOverlay(overlay, srcBmp, absPath, hrefNorm, bounds, ns, maxTileEdgePx, kmlDoc, tempDir);
            return true;
        }

        // Normalize a path to a relative path without "./" etc at the start.
        private static string NormalizeRelativePath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;

            // Handle URL-encoded characters
            try
            {
                // Hrefs such as "my%20map.png" must be unescaped to match the file names in the
                // extracted folder.
                path = Uri.UnescapeDataString(path);
            }
            catch
            {
                // If unescaping fails, continue with the original path
            }

            // Normalize separators to forward slash
            path = path.Replace('\\', '/');

            // Remove leading ./ and /
            while (path.StartsWith("./"))
                path = path.Substring(2);
            if (path.StartsWith("/"))
                path = path.Substring(1);

            return path;
        }

        // Check if a given file should be tiled, based on the file name
        private static bool IsValidImageForTiling(string href)
        {
            if (!href.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                return false;
            if (href.IndexOf("copyright", StringComparison.OrdinalIgnoreCase) >= 0)
                return false;
            if (href.IndexOf("legend", StringComparison.OrdinalIgnoreCase) >= 0)
                return false; // Skip special images

            return true;
        }

        // Get the overall map boundaries
        private static bool TryParseBounds(XElement llb, XNamespace ns, out GeoBounds bounds)
        {
            bounds = new GeoBounds();

            // The single & evaluates all four parses, so each out variable is assigned before it
            // is used below.
            bool parseSuccess =
                double.TryParse(llb.Element(ns + "north")?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double north) &
                double.TryParse(llb.Element(ns + "south")?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double south) &
                double.TryParse(llb.Element(ns + "east")?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double east) &
                double.TryParse(llb.Element(ns + "west")?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double west);

            if (!parseSuccess)
                return false;

            // A missing or unreadable rotation leaves it at 0.
            double.TryParse(llb.Element(ns + "rotation")?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double rotation);

            bounds.North = north;
            bounds.South = south;
            bounds.East = east;
            bounds.West = west;
            bounds.RotationDeg = rotation;

            return true;
        }

        // Resolve href into file path
        private static string ResolveImagePath(string tempDir, string hrefNorm)
        {
            // Try to resolve the image path
            string absPath = Path.Combine(tempDir, hrefNorm.Replace('/', Path.DirectorySeparatorChar));
            if (!File.Exists(absPath))
            {
                // Try to find the file with just the filename
                string fileName = Path.GetFileName(hrefNorm);
                string? foundPath = Directory.EnumerateFiles(tempDir, fileName, SearchOption.AllDirectories).FirstOrDefault();
                if (!string.IsNullOrEmpty(foundPath))
                {
                    absPath = foundPath;
                }
            }
            return absPath;
        }

        // Replace an overlay by tiles, based on the map size
        private static void TileAndReplaceOverlay(XElement overlay, SKBitmap srcBmp, string absPath, string hrefNorm, GeoBounds bounds, XNamespace ns, int maxTileEdgePx, XDocument kmlDoc, string tempDir)
        {
            // Tiles are cut on a fixed grid, so the last column and row hold the remainder; with a
            // width of 2500 and an edge of 1019 the columns are 1019, 1019 and 462 pixels wide.
            int tilesX = (int)Math.Ceiling(srcBmp.Width / (double)maxTileEdgePx);
            int tilesY = (int)Math.Ceiling(srcBmp.Height / (double)maxTileEdgePx);

            // Get the directory of the original image file
            string originalDir = Path.GetDirectoryName(Path.Combine(tempDir, hrefNorm.Replace('/', Path.DirectorySeparatorChar))) ?? tempDir;

            var baseName = Path.GetFileNameWithoutExtension(hrefNorm);
            var parent = overlay.Parent ?? kmlDoc.Root;

            // Degrees per pixel assume a linear, unrotated mapping across the box; rotation is not
            // applied to the tile positions.
            double lonPerPx = (bounds.East - bounds.West) / srcBmp.Width;
            double latPerPx = (bounds.North - bounds.South) / srcBmp.Height;

            for (int row = 0; row < tilesY; row++)
            {
                for (int col = 0; col < tilesX; col++)
                {
                    CreateAndAddTile(srcBmp, row, col, tilesY, tilesX, maxTileEdgePx, originalDir, baseName, bounds, hrefNorm, lonPerPx, latPerPx, ns, parent);
                }
            }

            // The source overlay is removed only after every tile has been added in its place.
            overlay.Remove();

            try
            {
                // The full-size image is deleted so it is not packed into the tiled archive.
                File.Delete(absPath);
            }
            catch
            {
                // Ignore deletion failures
            }
        }

        // Create the image and the GroundOverlay for a single part of the map
        private static void CreateAndAddTile(SKBitmap srcBmp, int row, int col, int totalRows, int totalCols,
                                             int maxTileEdgePx, string originalDir, string baseName, GeoBounds bounds,
                                             string originalHref, double lonPerPx, double latPerPx,
                                             XNamespace ns, XElement? parent)
        {
            // Get the start of the current tile in pixels
            int x0 = col * maxTileEdgePx;
            int y0 = row * maxTileEdgePx;

            // Start coordinates of the tile with the overlap.
            int tileStartX = Math.Max(0, x0 - (col > 0 ? TILE_OVERLAP_PX : 0));
            int tileStartY = Math.Max(0, y0 - (row > 0 ? TILE_OVERLAP_PX : 0));

            // End coordinates of the tile with the overlap, clamped by the main image size.
            // We clamp by the image size to avoid the out-of-bounds error
            int tileEndX = Math.Min(srcBmp.Width, (col + 1) * maxTileEdgePx + (col < totalCols - 1 ? TILE_OVERLAP_PX : 0));
            int tileEndY = Math.Min(srcBmp.Height, (row + 1) * maxTileEdgePx + (row < totalRows - 1 ? TILE_OVERLAP_PX : 0));

            // Actual tile size including the overlap
            int actualTileWidthPx = tileEndX - tileStartX;
            int actualTileHeightPx = tileEndY - tileStartY;

            // Use actual extracted dimensions.
            using var tileBmp = new SKBitmap(actualTileWidthPx, actualTileHeightPx, srcBmp.ColorType, srcBmp.AlphaType);

            var srcRect = new SKRectI(tileStartX, tileStartY, tileEndX, tileEndY);

            // Copy the tile region, falling back to drawing it if extraction fails
            if (!srcBmp.ExtractSubset(tileBmp, srcRect))
            {
                using var canvas = new SKCanvas(tileBmp);
                canvas.DrawBitmap(srcBmp, new SKRect(tileStartX, tileStartY, tileEndX, tileEndY),
                                          new SKRect(0, 0, actualTileWidthPx, actualTileHeightPx));
            }

            // Tile names come from the image base name plus row and column, so an existing file
            // with the same name is overwritten.
            var tileName = $"{baseName}_r{row}_c{col}.png";
            var tilePath = Path.Combine(originalDir, tileName);

            Directory.CreateDirectory(Path.GetDirectoryName(tilePath)!);

            // Save the current tile as PNG
            using (var image = SKImage.FromBitmap(tileBmp))
            using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
            using (var stream = File.Open(tilePath, FileMode.Create, FileAccess.Write))
            {
                data.SaveTo(stream);
            }

            // Calculate bounds for the new tile
            double tileWestRaw = bounds.West + (tileStartX * lonPerPx);
            double tileEastRaw = bounds.West + (tileEndX * lonPerPx);
            double tileNorthRaw = bounds.North - (tileStartY * latPerPx);
            double tileSouthRaw = bounds.North - (tileEndY * latPerPx);

            // Keep the bounds valid
            SanitizeBounds(ref tileNorthRaw, ref tileSouthRaw, ref tileEastRaw, ref tileWestRaw);

            double tileNorth = tileNorthRaw;
            double tileSouth = tileSouthRaw;
            double tileEast = tileEastRaw;
            double tileWest = tileWestRaw;

            // Add new GroundOverlay to KML
            var newOverlay = new XElement(ns + "GroundOverlay",
                new XElement(ns + "name", $"{baseName} r{row} c{col}"),
                new XElement(ns + "Icon",
                    new XElement(ns + "href", Path.Combine(Path.GetDirectoryName(originalHref) ?? string.Empty, tileName)
                        .Replace('\\', '/'))),
                new XElement(ns + "LatLonBox",
                    new XElement(ns + "north", tileNorth.ToString(CultureInfo.InvariantCulture)),
                    new XElement(ns + "south", tileSouth.ToString(CultureInfo.InvariantCulture)),
                    new XElement(ns + "east", tileEast.ToString(CultureInfo.InvariantCulture)),
                    new XElement(ns + "west", tileWest.ToString(CultureInfo.InvariantCulture)),
                    new XElement(ns + "rotation", bounds.RotationDeg.ToString(CultureInfo.InvariantCulture)))
                );

            // Without a parent the tile image is still written, but no overlay refers to it.
            if (parent == null)
                return;

            parent.Add(newOverlay);
        }

        // Clamp bounds to valid ranges and keep them non-empty.
        private static void SanitizeBounds(ref double north, ref double south, ref double east, ref double west)
        {
            // Clamp to valid ranges
            north = Math.Clamp(north, -90.0, 90.0);
            south = Math.Clamp(south, -90.0, 90.0);
            east = Math.Clamp(east, -180.0, 180.0);
            west = Math.Clamp(west, -180.0, 180.0);

            // Handle NaN and Infinity
            if (double.IsNaN(north) || double.IsInfinity(north)) north = 0;
            if (double.IsNaN(south) || double.IsInfinity(south)) south = 0;
            if (double.IsNaN(east) || double.IsInfinity(east)) east = 0;
            if (double.IsNaN(west) || double.IsInfinity(west)) west = 0;

            // Ensure minimum bounds (strictly greater)
            if (north <= south)
            {
                var midLat = (north + south) / 2.0;
                north = midLat + EPS;
                south = midLat - EPS;
            }
            if (east <= west)
            {
                var midLon = (east + west) / 2.0;
                east = midLon + EPS;
                west = midLon - EPS;
            }
        }

        private static void SaveTiledKmz(XDocument kmlDoc, string KmlPath, string originalKmzPath, string tempDir)
        {
            // Save the modified KML
            kmlDoc.Save(KmlPath);

            // Create new KMZ file next to original
            var tiledKmzPath = Path.Combine(Path.GetDirectoryName(originalKmzPath) ?? string.Empty,
                Path.GetFileNameWithoutExtension(originalKmzPath) + "_tiled" + Path.GetExtension(originalKmzPath));

            if (File.Exists(tiledKmzPath))
            {
                // A delete that fails here makes CreateFromDirectory throw, because it never
                // overwrites an existing file.
                try { File.Delete(tiledKmzPath); }
                catch { }
            }

            ZipFile.CreateFromDirectory(tempDir, tiledKmzPath, CompressionLevel.Optimal, false);
        }

        // Delete the temporary directory created earlier
        private static void CleanupDirectory(string directory)
        {
            try { Directory.Delete(directory, true); }
            catch { }
        }
        #endregion
    }
}

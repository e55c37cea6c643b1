using CropRecordsPCL.FileSync.FileSyncItem;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.ElnoRex;
using SkiaSharp;
namespace CropRecordsPCL.TD;

public class Layer : UrhoSkiaBase
{
    /// <summary>
    /// Starts at Double.MinValue so the first real north value passed to AddBounds is larger and
    /// replaces it. The other three bounds start at the opposite extreme for the same reason.
    /// </summary>
    public double LatitudeNorth { get; set; } = Double.MinValue;

    public double LatitudeSouth { get; set; } = Double.MaxValue;

    public double LongitudeWest { get; set; } = Double.MaxValue;

    public double LongitudeEast { get; set; } = Double.MinValue;

    /// <summary>
    /// Each flag holds its position with longitude or easting as X and latitude or northing as Y,
    /// plus colour, height and label. The image-list constructors always use a single space as the
    /// label.
    /// </summary>
    public List<(SRVectorD2 Lat_long, SKColor Color, float Height, string Text)> Flags 
    { get; set; } = new List<(SRVectorD2 Lat_long, SKColor Color, float Height, string Text)>();

    /// <summary>
    /// Filled only from a KMZ that has multipolygons; otherwise every entry stays null.
    /// </summary>
    public String[] Names { get; set; } = new String[255];

    public String[] Descriptions { get; set; } = new String[255];

    /// <summary>
    /// Assigned only in the constructors, and before any loader runs, because legend generation
    /// reads it. Shapefile and flag-only layers leave it Empty, which makes BackgroundColorUsed
    /// false for them.
    /// </summary>
    public SKColor SceneBackgroundColor { get; } = SKColor.Empty;

    private bool isDisposed = false;
    /// <summary>
    /// Picks the loader from the lower-cased extension. Anything that is not kmz, kml or shp goes
    /// to the raster loader, which handles only bmp, tif, tiff and grd; any other extension gets
    /// opacity but no image. LastWriteTime is read from the file on disk.
    /// </summary>
    public Layer(string layerPath, uint opacity, SKColor sceneBackColor, double latitudeNorth = Double.MinValue, double latitudeSouth = Double.MaxValue, double longitudeWest = Double.MaxValue, double longitudeEast = Double.MinValue)
    {
        try
        {
            LayerPath = layerPath;
            LastWriteTime = File.GetLastWriteTime(layerPath);
            string extension = Path.GetExtension(layerPath).ToLowerInvariant();

            switch (extension)
            {
                case ".kmz":
                case ".kml":
                    SceneBackgroundColor = sceneBackColor;
                    LoadLayerFromKMZFile(layerPath, opacity, latitudeNorth, latitudeSouth, longitudeWest, longitudeEast);
                    break;
                case ".shp":
                    LoadLayerFromShapeFile(layerPath, opacity);
                    break;
                default:
                    SceneBackgroundColor = sceneBackColor;
                    LoadLayerFromRasterFile(layerPath, opacity);
                    break;
            }
        }
        catch (Exception e)
        {
            // The exception is only written to the console, so a file that fails to load still
            // yields a layer whose image properties may be null.
            Console.WriteLine(e.Message + " " + e.StackTrace);
        }
    }

    /// <summary>
    /// Unlike the path constructor, this one throws ArgumentException for unsupported names and
    /// lets load exceptions propagate. There is no disk path, so LayerPath becomes a new GUID and
    /// LastWriteTime the current UTC time. Non-KMZ types set Opacity before loading; the KMZ loader
    /// sets it at the end.
    /// </summary>
    public Layer(FieldFileSyncItem item, uint opacity, SKColor sceneBackColor, double latitudeNorth = Double.MinValue, double latitudeSouth = Double.MaxValue, double longitudeWest = Double.MaxValue, double longitudeEast = Double.MinValue)
    {
        var fileName = item.Data.FileName;

        if (!fileName.IsSupportedFileType())
        {
            throw new ArgumentException("Invalid file type for layer");
        }

        LayerPath = Guid.NewGuid().ToString();
        LastWriteTime = DateTime.UtcNow;

        if (fileName.IsKeyholeMarkup())
        {
            SceneBackgroundColor = sceneBackColor;
            LoadLayerFromKmzStream(item.GetItemStream(), fileName, opacity, latitudeNorth, latitudeSouth, longitudeWest, longitudeEast);
        }
        else if (fileName.IsShp())
        {
            Opacity = opacity;
            // Companion files are matched by type and the first match wins. A missing companion
            // gives a null stream, which the shape loader skips.
            var dbfStream = item.CompanionFiles.FirstOrDefault(x => x.GetFileType().IsDbf())?.GetItemStream();
            var gkVafStream = item.CompanionFiles.FirstOrDefault(x => x.GetFileType().IsPeldanexVaf())?.GetItemStream();
            LoadLayerFromShapeStream(item.GetItemStream(), dbfStream, gkVafStream);
        }
        else if (fileName.IsBmp())
        {
            SceneBackgroundColor = sceneBackColor;
            Opacity = opacity;
            LoadLayerFromBmpStream(item, fileName);
        }
        else if (fileName.IsTif())
        {
            SceneBackgroundColor = sceneBackColor;
            Opacity = opacity;
            LoadLayerFromTiffStream(item.GetItemStream());
        }
        else if (fileName.IsGrd())
        {
            SceneBackgroundColor = sceneBackColor;
            Opacity = opacity;
            var colTabStream = item.CompanionFiles.FirstOrDefault(x => x.GetFileType().IsColTab())?.GetItemStream();
            LoadLayerFromGrdStream(item.GetItemStream(), colTabStream);
        }
    }
    /// <summary>
    /// Builds a flag-only layer with no texture; the extent keeps its initial extremes. Each image
    /// becomes a flag with longitude first, then latitude.
    /// </summary>
    public Layer(List<CRGIS_Image> imageFlags)
    {
        LayerPath = Guid.NewGuid().ToString();
        LastWriteTime = DateTime.UtcNow;

        Flags = new List<(SRVectorD2 Lat_long, SKColor Color, float Height, string Text)>();

        foreach (var image in imageFlags)
        {
            Flags.Add((new SRVectorD2(image.Longitude, image.Latitude), image.Color, image.Height, " "));
        }
    }
    /// <summary>
    /// Same as the previous constructor, but positions come from the UTM fields, easting first.
    /// </summary>
    public Layer(List<ElnoRexImageBase> imageFlags, bool newMethod = true)
    {
        LayerPath = Guid.NewGuid().ToString();
        LastWriteTime = DateTime.UtcNow;

        Flags = new List<(SRVectorD2 Lat_long, SKColor Color, float Height, string Text)>();

        foreach (var image in imageFlags)
        {
            Flags.Add((new SRVectorD2(image.LongitudeUtm, image.LatitudeUtm), image.Color, image.Height, " "));
        }
    }

    public Layer(List<ElnoRexImageModel> imageFlags, bool newMethod = true)
    {
        LayerPath = Guid.NewGuid().ToString();
        LastWriteTime = DateTime.UtcNow;

        Flags = new List<(SRVectorD2 Lat_long, SKColor Color, float Height, String Text)>();

        foreach (var image in imageFlags)
        {
            this.Flags.Add((new SRVectorD2(image.LongitudeUtm, image.LatitudeUtm), image.Color, image.Height, " "));
        }
    }

    /// <summary>
    /// Passing false means the finalizer only clears references and leaves the SKBitmap undisposed.
    /// </summary>
    ~Layer() => Dispose(false);

    /// <summary>
    /// Releases the resources used by this layer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Makes repeated Dispose calls no-ops.
        if (isDisposed) return;

        // Only the SKBitmap is disposed, and only on an explicit Dispose; the texture is just
        // dropped.
        if (disposing) Bitmap?.Dispose();

        Bitmap = null;
        TextureImage = null;

        isDisposed = true;
        base.Dispose(disposing);
    }

    public string LayerPath { get; set; }
    public DateTime LastWriteTime { get; set; }
    public ImageBuffer TextureImage { get; set; }
    public float[,] GridImage { get; set; }
    public SKBitmap Bitmap { get; set; }
    public ImageBuffer LegendImage { get; set; }
    public ImageBuffer LogoImage { get; set; }
    public ImageBuffer CopyrightImage { get; set; }
    public bool IsUTM { get; set; }
    public uint Opacity { get; set; }
    public string Units { get; set; }
    /// <summary>
    /// True only when a scene colour was given and some loader produced a legend.
    /// </summary>
    public bool BackgroundColorUsed => SceneBackgroundColor != SKColor.Empty && LegendImage != null;
    /// <summary>
    /// Opacity is set after the switch, whatever the extension.
    /// </summary>
    private void LoadLayerFromRasterFile(string rasterFilePath, uint opacity)
    {
        var extension = Path.GetExtension(rasterFilePath).ToLowerInvariant();
        switch (extension)
        {
            case ".bmp":
                // The RasterFileSet built from the path supplies the georeference used later
                // (northing, easting, resolutions, units), while the pixels are decoded
                // separately.
                var rf = new RasterFileSet(rasterFilePath);
                var bitmap = SKBitmap.Decode(rasterFilePath);
                LoadLayerFromRasterFileSet(rf, bitmap);
                break;
            case ".tiff":
            case ".tif":
                var image = GeoTIFFHelper.DecodeGeoTIFF(rasterFilePath);
                LoadLayerFromTiff(image);
                break;
            case ".grd":
                var grid = new GrdFile(rasterFilePath, true);
                LoadLayerFromGrd(grid);
                break;
        }

        Opacity = opacity;
    }

    private void LoadLayerFromBmpStream(FieldFileSyncItem item, String fileName)
    {
        LoadLayerFromRasterFileSet(new RasterFileSet(item,fileName), SKBitmap.Decode(item.GetItemStream()?.ToByteArray()));
    }

    private void LoadLayerFromTiffStream(Stream stream)
    {
        LoadLayerFromTiff(GeoTIFFHelper.DecodeGeoTIFF(stream));
    }

    /// <summary>
    /// The tuple's maxY is used as north and minX as west. IsUTM is set when the west value exceeds
    /// 180 in magnitude, which no longitude can. For example, an easting of 500000 sets it, while
    /// -97.5 leaves it false.
    /// </summary>
    private void LoadLayerFromTiff((double minX, double maxX, double minY, double maxY, SKBitmap image) tiff)
    {
        AddBounds(tiff.maxY, tiff.minY, tiff.minX, tiff.maxX);
        Bitmap = tiff.image;
        TextureImage = new ImageBuffer(Bitmap);
        if (Math.Abs(LongitudeWest) > 180)
        {
            IsUTM = true;
        }
    }

    private void LoadLayerFromGrdStream(Stream stream, Stream colTabStream)
    {
        // Both streams are wrapped in BufferedStream; the colour table is optional and passed as
        // null when absent.
        GrdFile grid = new GrdFile(new BufferedStream(stream), colTabStream != null ? new BufferedStream(colTabStream) : null, true);
        LoadLayerFromGrd(grid);
    }

    private void LoadLayerFromGrd(GrdFile grid)
    {
        // Prepares the grid, builds its legend, then produces both a float array kept as GridImage
        // and a coloured bitmap for the texture. Ylo and Yhi become south and north; Xlo and Xhi
        // become west and east.
        grid.PrepareGrdFileFor3DUsage(Int32.MaxValue);
        var legend = RasterFileSetLegendCreator.GenerateLegend(grid, SceneBackgroundColor);
        float[,] gridArray = grid.CreateGridArray(0, true);
        GridImage = gridArray;
        var bitmap = grid.CreateSKBitmap();
        this.Bitmap = bitmap;
        TextureImage = new ImageBuffer(Bitmap);
        AddBounds(grid.Yhi, grid.Ylo, grid.Xlo, grid.Xhi);
        SetCommonBmpGridProperties(grid, legend);
    }

    /// <summary>
    /// The decoded pixels are copied into a fresh bitmap of the same size with default image info;
    /// the decoded bitmap itself is not kept. North is the set's Northing and south is Northing
    /// plus Height times Yres. For example, Northing 5000000, 100 rows and Yres -2 give south
    /// 4999800. Easting 400000, 200 columns and Xres 2 give east 400400.
    /// </summary>
    private void LoadLayerFromRasterFileSet(RasterFileSet fileSet, SKBitmap bitMap)
    {
        var legend = RasterFileSetLegendCreator.GenerateLegend(fileSet, SceneBackgroundColor);
        SKColor[] pixels = bitMap.Pixels;
        Bitmap = new SKBitmap(new SKImageInfo(bitMap.Width, bitMap.Height));
        Bitmap.Pixels = pixels;

        TextureImage = new ImageBuffer(Bitmap);
        AddBounds(fileSet.Northing, fileSet.Northing + (Bitmap.Height * fileSet.Yres), fileSet.Easting, fileSet.Easting + (Bitmap.Width * fileSet.Xres));
        SetCommonBmpGridProperties(fileSet, legend);
    }

    /// <summary>
    /// GrdFile is passed here as a RasterFileSet. Both the grid and BMP paths always mark the layer
    /// as UTM.
    /// </summary>
    private void SetCommonBmpGridProperties(RasterFileSet rasterFileSet, SKBitmap legend)
    {
        LegendImage = ImageTrimmer.CreateHorizontallyTrimmedImageBuffer(legend);
        Units = rasterFileSet.units;
        IsUTM = true;
    }

    private void LoadLayerFromKMZFile(string filePath, uint opacity, double latitudeNorth, double latitudeSouth, double longitudeWest, double longitudeEast)
    {
        CRKmz kmz = new CRKmz(filePath);
        string fileName = Path.GetFileName(filePath);
        LoadLayerFromKmz(kmz, fileName, opacity, latitudeNorth, latitudeSouth, longitudeWest, longitudeEast);
    }

    private void LoadLayerFromKmzStream(Stream stream, string fileName, uint opacity, double latitudeNorth, double latitudeSouth, double longitudeWest, double longitudeEast)
    {
        CRKmz kmz = new CRKmz(stream, fileName);
        LoadLayerFromKmz(kmz, fileName, opacity, latitudeNorth, latitudeSouth, longitudeWest, longitudeEast);
    }

    /// <summary>
    /// The caller's bounds are applied first, and ground overlays may then widen them. Screen
    /// overlays come next, then a fallback legend, and opacity is set last.
    /// </summary>
    private void LoadLayerFromKmz(CRKmz kmz, string fileName, uint opacity, double latitudeNorth, double latitudeSouth, double longitudeWest, double longitudeEast)
    {
        AddBounds(latitudeNorth, latitudeSouth, longitudeWest, longitudeEast);
        ExtractKMZGroundOverlayAndPolygons(kmz);
        ExtractKMZScreenOverlays(kmz, fileName.IsSwatMapOrZoneMapName() );

        // Runs only when no screen overlay supplied a legend. The fallback is generated from a
        // RasterFileSet built from the file name alone.
        if (LegendImage == null && fileName.IsSwatMapOrZoneMapName())
        {
            var legend = RasterFileSetLegendCreator.GenerateLegend(new RasterFileSet(fileName), SceneBackgroundColor);
            LegendImage = ImageTrimmer.CreateHorizontallyTrimmedImageBuffer(legend);
        }
        
        Opacity = opacity;
    }

    /// <summary>
    /// The attribute file is found by swapping the extension to .dbf. If that file does not exist,
    /// the shape loads without attributes.
    /// </summary>
    private void LoadLayerFromShapeFile(string filePath, uint opacity)
    {
        byte[] shpBytes = File.ReadAllBytes(filePath);
        var shp = new ShapeFile();
        shp.SetBytes(ref shpBytes);

        string dbfPath = Path.ChangeExtension(filePath, ".dbf");

        if (File.Exists(dbfPath))
        {
            byte[] dbfBytes = File.ReadAllBytes(dbfPath);
            shp.SetDBF(ref dbfBytes);
        }

        Opacity = opacity;
        LoadLayerFromShape(shp);
    }

    /// <summary>
    /// The GK VAF companion is read whole as text before being handed to the shape file.
    /// </summary>
    private void LoadLayerFromShapeStream(Stream stream, Stream dbfStream = null, Stream gkVafStream = null)
    {
        var shpBytes = stream.ToByteArray();
        var shp = new ShapeFile();
        shp.SetBytes(ref shpBytes);

        if (dbfStream != null)
        {
            var dbfBytes = dbfStream.ToByteArray();
            shp.SetDBF(ref dbfBytes);
        }

        if (gkVafStream != null)
        {
            var streamReader = new StreamReader(gkVafStream);
            shp.SetGKVAF(streamReader.ReadToEnd());
        }

        LoadLayerFromShape(shp);
    }

    /// <summary>
    /// Flags are reset first. Polygons are drawn into the texture and points become flags. Any
    /// other shape type leaves empty flags and no texture.
    /// </summary>
    private void LoadLayerFromShape(ShapeFile shape)
    {
        Flags = new List<(SRVectorD2 Lat_long, SKColor Color, float Height, string Text)>();
        if (shape.ShapeType == ShapeType.Polygon)
        {
            var polygons = ShapeFile_Manager.GetPolygons(shape);
            RenderLatLonGeometryToTextureImage(polygons);
        }
        else if (shape.ShapeType == ShapeType.Point)
        {
            Flags = ShapeFile_Manager.GetPoints(shape);
        }
    }

    private void ExtractKMZGroundOverlayAndPolygons(CRKmz kmz)
    {
        // The match is on the exact type, so subclasses of CRGIS_GroundOverlay are not picked up.
        // The union of all overlay extents is added before any tile is loaded, so
        // LoadGroundOverlay compares each overlay against the full layer extent.
        var groundOverlay_list = kmz.Overlays.Where(t => t.GetType().Equals(typeof(CRGIS_GroundOverlay))).Cast<CRGIS_GroundOverlay>().ToList();
        if (groundOverlay_list.Count > 0)
        {
            var minLat = groundOverlay_list.Min(o => o.Latitude_South);
            var maxLat = groundOverlay_list.Max(o => o.Latitude_North);
            var minLon = groundOverlay_list.Min(o => o.Longitude_West);
            var maxLon = groundOverlay_list.Max(o => o.Longitude_East);
            AddBounds(maxLat, minLat, minLon, maxLon);

            SKBitmap bitmap = ReassembleTiledOverlays(groundOverlay_list);
            TextureImage = new ImageBuffer(bitmap);

        }

        if (kmz?.MultiPolygons.Count > 0)
        {
            RenderLatLonGeometryToTextureImage(kmz.MultiPolygons);
            // CRKmz's Names and Descriptions hold 255 entries, the same as this layer's, so the
            // copy always fits.
            kmz.Names.CopyTo(Names, 0);
            kmz.Descriptions.CopyTo(Descriptions, 0);
        }

        if (kmz?.LineStrings.Count > 0)
        {
            RenderLineStringLatLonGeometryToTextureImage(kmz.LineStrings);
        }

        // The final texture, which holds any overlay plus drawn geometry, is copied into Bitmap so
        // the two agree.
        if (TextureImage != null)
            Bitmap = TextureImage.CreateSKBitmap();
    }

    /// <summary>
    /// An overlay that falls short of the layer extent by more than 1e-5 on any side is padded by
    /// the bufferer into a bitmap covering the whole extent. Otherwise its image is decoded as is.
    /// For example, with layer north at 45.0 and overlay north at 44.99, 44.99 + 0.00001 &lt; 45.0,
    /// so the overlay is buffered.
    /// </summary>
    private SKBitmap LoadGroundOverlay(CRGIS_GroundOverlay groundOverlay)
    {
        SKBitmap bitmap = null;

        if (groundOverlay.Latitude_North + 1e-5 < LatitudeNorth || groundOverlay.Latitude_South - 1e-5 > LatitudeSouth || groundOverlay.Longitude_West - 1e-5 > LongitudeWest || groundOverlay.Longitude_East + 1e-5 < LongitudeEast)
        {
            CRBounds bounds = new CRBounds();
            bounds.AddPoint(new SRVectorD2(LongitudeWest, LatitudeSouth));
            bounds.AddPoint(new SRVectorD2(LongitudeEast, LatitudeNorth));
            CRKmz_GroundOverlayBufferer.CreateBufferedBitmapFromGroundOverlay(groundOverlay, bounds, out bitmap, out var _, out var _);
        }
        else
        {
            bitmap = SKBitmap.Decode(groundOverlay.Overlay);
        }

        return bitmap;
    }

    /// <summary>
    /// A single overlay goes through LoadGroundOverlay, which may pad it. Several overlays are
    /// stitched onto one canvas sized from their combined extent.
    /// </summary>
    private SKBitmap ReassembleTiledOverlays(List<CRGIS_GroundOverlay> overlays)
    {
        if (overlays.Count == 1)
        {
            return LoadGroundOverlay(overlays[0]);
        }

        var minLat = overlays.Min(o => o.Latitude_South);
        var maxLat = overlays.Max(o => o.Latitude_North);
        var minLon = overlays.Min(o => o.Longitude_West);
        var maxLon = overlays.Max(o => o.Longitude_East);

        // Assume all tiles have the same resolution
        using (var firstTile = SKBitmap.Decode(overlays[0].Overlay))
        {
            // Degrees per pixel are taken from the first tile. For example, a tile spanning 0.01
            // degrees over 1000 pixels gives 0.00001, so a combined width of 0.03 degrees makes
            // the canvas 3000 pixels wide.
            var heightRes = (overlays[0].Latitude_North - overlays[0].Latitude_South) / firstTile.Height;
            var widthRes = (overlays[0].Longitude_East - overlays[0].Longitude_West) / firstTile.Width;

            var totalWidth = (int)Math.Ceiling((maxLon - minLon) / widthRes);
            var totalHeight = (int)Math.Ceiling((maxLat - minLat) / heightRes);

            var stitchedBitmap = new SKBitmap(totalWidth, totalHeight, false);

            foreach (var overlay in overlays)
            {
                using (var tile = SKBitmap.Decode(overlay.Overlay))
                {
                    int xOffset = (int)Math.Round((overlay.Longitude_West - minLon) / widthRes);
                    // Rows run top-down, so the vertical offset is measured from the northern edge
                    // of the combined extent.
                    int yOffset = (int)Math.Round((maxLat - overlay.Latitude_North) / heightRes);

                    for (int y = 0; y < tile.Height; y++)
                    {
                        for (int x = 0; x < tile.Width; x++)
                        {
                            var destX = xOffset + x;
                            var destY = yOffset + y;
                            // Pixels pushed outside the canvas by rounding are dropped. Where
                            // tiles overlap, later overlays overwrite earlier ones.
                            if (destX >= 0 && destX < totalWidth && destY >= 0 && destY < totalHeight)
                                stitchedBitmap.SetPixel(destX, destY, tile.GetPixel(x, y));
                        }
                    }
                }
            }

            return stitchedBitmap;
        }
    }

    /// <summary>
    /// Each side only ever widens; a narrower value is ignored.
    /// </summary>
    private void AddBounds(double latitudeNorth, double latitudeSouth, double longitudeWest, double longitudeEast)
    {
        if (latitudeNorth > this.LatitudeNorth)
            this.LatitudeNorth = latitudeNorth;

        if (latitudeSouth < this.LatitudeSouth)
            this.LatitudeSouth = latitudeSouth;

        if (longitudeWest < this.LongitudeWest)
            this.LongitudeWest = longitudeWest;

        if (longitudeEast > this.LongitudeEast)
            this.LongitudeEast = longitudeEast;
    }

    /// <summary>
    /// Merges every multipolygon's bounds, gets a target bitmap and scale from GetBitmap, then
    /// draws using the layer extent. The result replaces both Bitmap and TextureImage.
    /// </summary>
    private void RenderLatLonGeometryToTextureImage(List<CRMultiPolygon> multiPolygons)
    {
        CRBounds bounds = new CRBounds();

        foreach (var multiPolygon in multiPolygons)
        {
            bounds.AddBounds(multiPolygon.Bounds);
        }

        GetBitmap(bounds, out SKBitmap bitmap, out double pixelsPerMeterX, out double pixelsPerMeterY);
        GeoSKBitmap.RenderMultiPolygonsToBitmap(multiPolygons, bitmap, 
            LatitudeNorth, LatitudeSouth, LongitudeWest, LongitudeEast, pixelsPerMeterX, pixelsPerMeterY);
        Bitmap = bitmap;
        TextureImage = new ImageBuffer(Bitmap);
    }

    private void GetBitmap(CRBounds bounds, out SKBitmap bitmap, out double pixelsPerMeterX, out double pixelsPerMeterY)
    {
        var utmConverter = new LatLngUTMConverter();
        UTMPoint upperLeft;
        UTMPoint lowerRight;

        // With no texture yet, the bitmap is sized from the whole layer extent at 0.5 pixels per
        // metre; e.g. 400 m east by 200 m north gives 200 x 100 pixels. With a texture, geometry
        // is drawn over a copy of it and the scale comes from the layer extent it spans.
        if (TextureImage == null)
        {
            // Only on this branch are the geometry bounds merged into the layer extent; X is
            // passed as longitude and Y as latitude.
            AddBounds(bounds.MaxY, bounds.MinY, bounds.MinX, bounds.MaxX);
            upperLeft = utmConverter.convertLatLngToUtm(LatitudeSouth, LongitudeWest);
            lowerRight = utmConverter.convertLatLngToUtm(LatitudeNorth, LongitudeEast);
            
            bitmap = new SKBitmap(
                new SKImageInfo((int)Math.Ceiling((lowerRight.Easting - upperLeft.Easting) * 0.5),
                    (int)Math.Ceiling((lowerRight.Northing - upperLeft.Northing) * 0.5)));
        }
        else
        {
            upperLeft = utmConverter.convertLatLngToUtm(LatitudeSouth, LongitudeWest);
            lowerRight = utmConverter.convertLatLngToUtm(LatitudeNorth, LongitudeEast);
            
            bitmap = TextureImage.CreateSKBitmap();
        }

        // Pixels per metre come from the bitmap size over the UTM spans between the south-west and
        // north-east corners. For example, 200 pixels across 400 m gives 0.5.
        pixelsPerMeterX = bitmap.Width / (lowerRight.Easting - upperLeft.Easting);
        pixelsPerMeterY = bitmap.Height / (lowerRight.Northing - upperLeft.Northing);
    }

    /// <summary>
    /// Works like the polygon renderer: merged line bounds, a bitmap from GetBitmap, then the drawn
    /// result replaces Bitmap and TextureImage.
    /// </summary>
    private void RenderLineStringLatLonGeometryToTextureImage(List<CRLineString> lineStrings)
    {
        CRBounds bounds = new CRBounds();

        foreach (var lineString in lineStrings)
        {
            bounds.AddBounds(lineString.Bounds);
        }

        GetBitmap(bounds, out SKBitmap bitmap, out double pixelsPerMeterX, out double pixelsPerMeterY);
        GeoSKBitmap.RenderLineStringsToBitmap(lineStrings, bitmap, 
            LatitudeNorth, LatitudeSouth, LongitudeWest, LongitudeEast, pixelsPerMeterX, pixelsPerMeterY);
        Bitmap = bitmap;
        TextureImage = new ImageBuffer(Bitmap);
    }

    private void ExtractKMZScreenOverlays(CRKmz kmz, bool isSWATMap)
    {
        var groundOverlay = kmz.Overlays.Where(t => t.GetType().Equals(typeof(CRGIS_ScreenOverlay))).Select(t => t).ToList();
        if (groundOverlay != null)
        {
            foreach (var item in groundOverlay)
            {
                if (item is CRGIS_ScreenOverlay screenOverlay && screenOverlay.Overlay != null)
                {
                    var texture = LayerHelpers.CreateScreenOverlayImageBuffer(screenOverlay, isSWATMap, SceneBackgroundColor);
                    if (screenOverlay.OverlayFileName.ToLower() == "logo.png")
                    {
                        LogoImage = texture;
                    }
                    else if (screenOverlay.OverlayFileName.ToLower().Contains("legend"))
                    {
                        LegendImage = texture;
                    }
                    else if (screenOverlay.OverlayFileName.ToLower().Contains("copyright"))
                    {
                        CopyrightImage = texture;
                    }
                    else
                    {
                        LegendImage = texture;
                    }
                }
            }
        }
    }

    /// <summary>
    /// return the color of the overlay pixel (texture) at the specified longitude and latitude coordinate
    /// </summary>
    public byte[] GetPixelAtRealWorldPosition(double coordinateLongitudeX, double coordinateLatitudeZ, bool isCoordinateUTM, int utmZone, bool isNorthernHemisphere)
    {
        // Converts the coordinate to texture UV through the layer extent, passing the coordinate's
        // UTM flag, the layer's IsUTM, and the zone and hemisphere. It then samples the texture
        // bilinearly, so a texture must have been loaded.
        SRVector2 p = GeometryHelperGeneric.GetUVAtRealWorldPosition(coordinateLongitudeX,
            coordinateLatitudeZ, isCoordinateUTM,
            LatitudeNorth, LatitudeSouth, LongitudeWest, LongitudeEast, IsUTM, utmZone, isNorthernHemisphere);
        return TextureImage.GetPixelBilinear(p.X, p.Y);
    }

    public SRVector2 GetUVAtRealWorldPosition(double coordinateLongitudeX, double coordinateLatitudeZ)
    {
        // Uses the Y-flipped helper and takes the coordinate directly in the layer's own units,
        // with no UTM arguments.
        return GeometryHelperGeneric.GetUVAtRealWorldPositionYFlipped(coordinateLongitudeX, coordinateLatitudeZ,
            LatitudeNorth, LatitudeSouth, LongitudeWest, LongitudeEast);
    }
}

/*
 * Pairs a SkiaSharp bitmap with the latitude/longitude box it covers. The bitmap comes from given
 * pixels, from encoded image bytes, from a KMZ, or from one multipolygon drawn at a chosen ground
 * resolution. A KMZ with no polygons or lines only decodes its ground overlay. Otherwise the
 * bitmap is sized from the combined feature bounds, either blank or through the overlay bufferer,
 * and polygons and then line strings are drawn onto it. Trim crops to non-transparent pixels,
 * optionally pads, and recomputes the four edges through UTM so that the pixels and the box stay
 * aligned.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using System.Drawing;

namespace CropRecordsPCL.GIS {
  public class GeoSKBitmap {
    /// <summary>
    /// Edges are in degrees. GetMetersPerPixel and Trim convert the south-west and north-east
    /// corners to UTM and use them as opposite corners of the image.
    /// </summary>
    public double LatitudeNorth { get; set; }
    public double LatitudeSouth { get; set; }
    public double LongitudeWest { get; set; }
    public double LongitudeEast { get; set; }
    public SKBitmap Bitmap { get; set; }

    public GeoSKBitmap() { }

    public GeoSKBitmap(SKBitmap bitmap, double latitudeNorth, double latitudeSouth, double longitudeWest, double longitudeEast) {
      LatitudeNorth = latitudeNorth;
      LatitudeSouth = latitudeSouth;
      LongitudeWest = longitudeWest;
      LongitudeEast = longitudeEast;
      Bitmap = bitmap;
    }

    public GeoSKBitmap(byte[] fileBytes, double latitudeNorth, double latitudeSouth, double longitudeWest, double longitudeEast) {
      LatitudeNorth = latitudeNorth;
      LatitudeSouth = latitudeSouth;
      LongitudeWest = longitudeWest;
      LongitudeEast = longitudeEast;
      Bitmap = SKBitmap.Decode(fileBytes);
    }

    public GeoSKBitmap(CRKmz kmz) {
      // The simple path applies only when the KMZ has neither polygons nor lines, so one feature
      // of either kind forces rendering.
      if (kmz.MultiPolygons.Count == 0 && kmz.LineStrings.Count == 0) {
        InitializeFromSimpleKMZ(kmz);
      } else {
        InitializeFromComplexKMZ(kmz);
      }
    }

    /// <summary>
    /// Width is the ceiling of the UTM easting span divided by metersPerPixelX. For example, a
    /// 250.2 m span at 0.5 m per pixel gives 501 pixels. Height is worked out the same way from the
    /// northing span.
    /// </summary>
    public GeoSKBitmap(CRMultiPolygon multiPolygon, double metersPerPixelX, double metersPerPixelY) {
      
      CRBounds bounds = new CRBounds();
      bounds.AddBounds(multiPolygon.Bounds);

      LatLngUTMConverter converter = new LatLngUTMConverter();
      UTMPoint utmMin = converter.convertLatLngToUtm(bounds.MinY, bounds.MinX);
      UTMPoint utmMax = converter.convertLatLngToUtm(bounds.MaxY, bounds.MaxX);
      Bitmap = new SKBitmap(new SKImageInfo((int)Math.Ceiling((utmMax.Easting - utmMin.Easting) / metersPerPixelX),
                                                (int)Math.Ceiling((utmMax.Northing - utmMin.Northing) / metersPerPixelY)));
      Bitmap.Erase(SKColors.Transparent);

      // Overwrites the caller's multipolygon colors and stroke width, so every polygon drawn here
      // gets zone color 1, fill and stroke alike.
      SKColor color = Helper.SWAT.GetZoneColors()[1];
      multiPolygon.StrokeWidth = 0;
      multiPolygon.FillColor = color;
      multiPolygon.StrokeColor = color;

      LatitudeNorth = bounds.MaxY;
      LatitudeSouth = bounds.MinY;
      LongitudeWest = bounds.MinX;
      LongitudeEast = bounds.MaxX;

      List<CRMultiPolygon> multiPolygons = new List<CRMultiPolygon> {
        multiPolygon
      };

      // The renderer takes pixels per meter, so each resolution is passed as its reciprocal.
      RenderMultiPolygonsToBitmap(multiPolygons, Bitmap, LatitudeNorth, LatitudeSouth, LongitudeWest, LongitudeEast, 1 / metersPerPixelX, 1 / metersPerPixelY);

    }



    private void InitializeFromSimpleKMZ(CRKmz kmz) {
      // Matches the exact runtime type, so subclasses of CRGIS_GroundOverlay are skipped. A KMZ
      // taking this path is expected to hold such an overlay.
      CRGIS_GroundOverlay? overlay = kmz.Overlays
                                      .Where(t => t.GetType().Equals(typeof(CRGIS_GroundOverlay)))
                                      .Select(t => t)
                                      .FirstOrDefault() as CRGIS_GroundOverlay;
      LatitudeNorth = overlay.Latitude_North;
      LatitudeSouth = overlay.Latitude_South;
      LongitudeWest = overlay.Longitude_West;
      LongitudeEast = overlay.Longitude_East;
      Bitmap = SKBitmap.Decode(overlay.Overlay);
    }

    private void InitializeFromComplexKMZ(CRKmz kmz) {
      CRGIS_GroundOverlay? overlay = kmz.Overlays
                                    .Where(t => t.GetType().Equals(typeof(CRGIS_GroundOverlay)))
                                    .Select(t => t)
                                    .FirstOrDefault() as CRGIS_GroundOverlay;

      SKBitmap bitmap;
      // The bounds are the union of every polygon and line extent, and the stored edges come from
      // these bounds rather than from the overlay's own box.
      CRBounds bounds = new CRBounds();

      foreach (CRMultiPolygon multiPolygon in kmz.MultiPolygons) {
        bounds.AddBounds(multiPolygon.Bounds);
      }

      foreach (CRLineString lineString in kmz.LineStrings) {
        bounds.AddBounds(lineString.Bounds);
      }
      
      double pixelsPerMeterX;
      double pixelsPerMeterY;

      // Without an overlay, a blank bitmap at one pixel per meter is used, and its resolution is
      // passed on to both renderers.
      if (overlay == null) {
        CreateBitmap(bounds, out bitmap, out pixelsPerMeterX, out pixelsPerMeterY);
      } else {
        CRKmz_GroundOverlayBufferer.CreateBufferedBitmapFromGroundOverlay(overlay, bounds, out bitmap, out pixelsPerMeterX, out pixelsPerMeterY);
      }

      LatitudeNorth = bounds.MaxY;
      LatitudeSouth = bounds.MinY;
      LongitudeWest = bounds.MinX;
      LongitudeEast = bounds.MaxX;

      if(kmz.MultiPolygons.Count > 0) {
        // The renderers draw on top of the existing pixels, so lines are drawn over these polygons
        // and both sit over the overlay image.
        RenderMultiPolygonsToBitmap(kmz.MultiPolygons, bitmap, LatitudeNorth, LatitudeSouth, LongitudeWest, LongitudeEast, pixelsPerMeterX, pixelsPerMeterY);
      }

      if (kmz.LineStrings.Count > 0) {
        RenderLineStringsToBitmap(kmz.LineStrings, bitmap, LatitudeNorth, LatitudeSouth, LongitudeWest, LongitudeEast, pixelsPerMeterX, pixelsPerMeterY);
      }
      

      // Bitmap is assigned only after all drawing is done.
      Bitmap = bitmap;
    }
    

    /// <summary>
    /// At the fixed 1 pixel per meter, a 300 m by 200 m UTM extent gives a 300×200 bitmap cleared
    /// to transparent.
    /// </summary>
    static void CreateBitmap(CRBounds bounds, out SKBitmap bitmap, out double pixelsPerMeterX, out double pixelsPerMeterY) {
      LatLngUTMConverter converter = new LatLngUTMConverter();
      pixelsPerMeterX = 1;
      pixelsPerMeterY = 1;

      UTMPoint utmMin = converter.convertLatLngToUtm(bounds.MinY, bounds.MinX);
      UTMPoint utmMax = converter.convertLatLngToUtm(bounds.MaxY, bounds.MaxX);
      bitmap = new SKBitmap(new SKImageInfo((int)Math.Ceiling((utmMax.Easting - utmMin.Easting) * pixelsPerMeterX),
                                                (int)Math.Ceiling((utmMax.Northing - utmMin.Northing) * pixelsPerMeterY)));
      bitmap.Erase(SKColors.Transparent);
    }

    /// <summary>
    /// Edges are compared with exact double equality, so boxes that differ only by rounding are
    /// unequal.
    /// </summary>
    public override bool Equals(object? obj) {
      return obj is GeoSKBitmap bitmap &&
             LatitudeNorth == bitmap.LatitudeNorth &&
             LatitudeSouth == bitmap.LatitudeSouth &&
             LongitudeWest == bitmap.LongitudeWest &&
             LongitudeEast == bitmap.LongitudeEast &&
             EqualityComparer<SKBitmap>.Default.Equals(Bitmap, bitmap.Bitmap);
    }

    /// <summary>
    /// Hashes the same five members that Equals compares, which keeps equal objects hashing alike.
    /// </summary>
    public override int GetHashCode() {
      unchecked {
        int hashCode = 615827102;
        hashCode = hashCode * -1521134295 + LatitudeNorth.GetHashCode();
        hashCode = hashCode * -1521134295 + LatitudeSouth.GetHashCode();
        hashCode = hashCode * -1521134295 + LongitudeWest.GetHashCode();
        hashCode = hashCode * -1521134295 + LongitudeEast.GetHashCode();
        hashCode = hashCode * -1521134295 + EqualityComparer<SKBitmap>.Default.GetHashCode(Bitmap);
        return hashCode;
      }
    }

    public static GeoSKBitmap CreateFromKMZ(string path) {
      return new GeoSKBitmap(new CRKmz(path));
    }

    public static GeoSKBitmap CreateFromKMZ(CRKmz kmz) {
      return new GeoSKBitmap(kmz);
    }

    /// <summary>
    /// The canvas is stretched horizontally by the ratio of the two resolutions. For example, 2
    /// px/m across and 1 px/m down gives scaleX 2. FillColor and StrokeColor must both be set,
    /// because .Value on an empty nullable throws.
    /// </summary>
    public static void RenderMultiPolygonsToBitmap(List<CRMultiPolygon> multiPolygons, SKBitmap bitmap, double latitudeNorth, double latitudeSouth, double longitudeWest, double longitudeEast, double pixelsPerMeterX, double pixelsPerMeterY) {
      using (SKCanvas canvas = new SKCanvas(bitmap)) {

        double scaleX = pixelsPerMeterX / pixelsPerMeterY;

        canvas.Scale((float)scaleX, 1);

        foreach (CRMultiPolygon multiPolygon in multiPolygons) {
          SKPath path = multiPolygon.CreatePath(new SRVectorD2(scaleX, 1), latitudeNorth, latitudeSouth, longitudeWest, longitudeEast, bitmap.Width, bitmap.Height);
          CRMultiPolygon.DrawPolygon(path, canvas, multiPolygon.FillColor.Value, multiPolygon.StrokeColor.Value, 1, true);
        }
      }
    }

    /// <summary>
    /// Unlike polygons, the canvas is not scaled here. The horizontal ratio is handed to
    /// DrawLineString, which keeps the stroke width from being stretched.
    /// </summary>
    public static void RenderLineStringsToBitmap(List<CRLineString> lineStrings, SKBitmap bitmap, double latitudeNorth, double latitudeSouth, double longitudeWest, double longitudeEast, double pixelsPerMeterX, double pixelsPerMeterY) {
      using (SKCanvas canvas = new SKCanvas(bitmap)) {

        double scaleX = pixelsPerMeterX / pixelsPerMeterY;
        // The default width is twice the smaller resolution. For example, 0.5 and 1 px/m give 1
        // pixel.
        float defaultStrokeWidth = (float)Math.Min(pixelsPerMeterX, pixelsPerMeterY) * 2;

        foreach (CRLineString lineString in lineStrings) {
          // A line's own width is used only up to the default, and a missing width falls back to
          // that default.
          float strokeWidth = Math.Min(lineString.StrokeWidth ?? defaultStrokeWidth, defaultStrokeWidth);
          SKPath path = lineString.CreatePath(new SRVectorD2(scaleX, 1), latitudeNorth, latitudeSouth, longitudeWest, longitudeEast, bitmap.Width, bitmap.Height);
          CRLineString.DrawLineString(path, canvas, new SRVectorD2(scaleX, 1), lineString.StrokeColor.Value, strokeWidth, true);
        }
      }
    }

    /// <summary>
    /// Runs in two passes. The first crops to the opaque pixels unless they already touch all four
    /// edges. The second widens the new bounds by padding pixels on every side.
    /// </summary>
    public void Trim(int padding) {
      CRBoundsPoint boundingPixels = GetBoundingPixels(Bitmap);

      if (boundingPixels.Min.X != 0 ||
          boundingPixels.Min.Y != 0 ||
          boundingPixels.Max.X != Bitmap.Width - 1 ||
          boundingPixels.Max.Y != Bitmap.Height - 1) {

        // Clamps the crop box to the current image so the first pass never reaches outside it.
        boundingPixels.Min = new System.Drawing.Point(Math.Max(0, boundingPixels.Min.X), Math.Max(0, boundingPixels.Min.Y));
        boundingPixels.Max = new System.Drawing.Point(Math.Min(Bitmap.Width - 1, boundingPixels.Max.X), Math.Min(Bitmap.Height - 1, boundingPixels.Max.Y));

        Trim(boundingPixels);
      }

      if (padding > 0) {
        // Measured again after the first crop, so the box here normally starts at (0,0), and
        // subtracting padding makes it negative.
        boundingPixels = GetBoundingPixels(Bitmap);

        boundingPixels.Min = new System.Drawing.Point(boundingPixels.Min.X - padding, boundingPixels.Min.Y - padding);
        boundingPixels.Max = new System.Drawing.Point(boundingPixels.Max.X + padding, boundingPixels.Max.Y + padding);
        Trim(boundingPixels);
      }
    }

    void Trim(CRBoundsPoint bounds) {
      // Built at the target size. Source pixels outside the old image are never copied, so any
      // padding is left as the new bitmap allocates it.
      SKBitmap bitmap = new SKBitmap(bounds.Max.X - bounds.Min.X + 1, bounds.Max.Y - bounds.Min.Y + 1, false);
      SKColor[] smallPixels = Bitmap.Pixels;
      // Taken before Bitmap is replaced, so the resolution comes from the old size and old edges.
      SRVectorD2 metersPerPixel = GetMetersPerPixel();


      // Changes made to this array reach the new bitmap only through the Pixels setter below.
      SKColor[] bigPixels = bitmap.Pixels;
      for (int bigY = 0; bigY < bitmap.Height; bigY++) {
        int bigYOffset = bigY * bitmap.Width;
        int smallY = bigY + bounds.Min.Y;
        if (smallY >= 0 && smallY < Bitmap.Height) {
          int smallYOffset = smallY * Bitmap.Width;
          for (int bigX = 0; bigX < bitmap.Width; bigX++) {
            int smallX = bigX + bounds.Min.X;
            if (smallX >= 0 && smallX < Bitmap.Width) {
              bigPixels[bigYOffset + bigX] = smallPixels[smallYOffset + smallX];
            }
          }
        }
      }
      bitmap.Pixels = bigPixels;

      LatLngUTMConverter converter = new LatLngUTMConverter();
      UTMPoint utmMin = converter.convertLatLngToUtm(LatitudeSouth, LongitudeWest);
      UTMPoint utmMax = converter.convertLatLngToUtm(LatitudeNorth, LongitudeEast);
      // Row 0 is the north edge. With height 100 and Max.Y 89, ten rows lie below the crop, so the
      // south edge moves north by 10 × meters per pixel in Y. Negative Min values from padding
      // give negative offsets, which push the edges outward.
      double offsetMinX = bounds.Min.X * metersPerPixel.X;
      double offsetMinY = ((Bitmap.Height - (bounds.Max.Y + 1))) * metersPerPixel.Y;
      double offsetMaxX = ((Bitmap.Width - (bounds.Max.X + 1))) * metersPerPixel.X * -1;
      double offsetMaxY = bounds.Min.Y * metersPerPixel.Y * -1;

      // Each corner is converted back in its own UTM zone and hemisphere.
      CRLatLon min = converter.convertUtmToLatLng(utmMin.Easting + offsetMinX, utmMin.Northing + offsetMinY, utmMin.ZoneNumber, utmMin.NorthernHemisphere);
      CRLatLon max = converter.convertUtmToLatLng(utmMax.Easting + offsetMaxX, utmMax.Northing + offsetMaxY, utmMax.ZoneNumber, utmMax.NorthernHemisphere);

      LatitudeSouth = min.Lat;
      LongitudeWest = min.Lon;
      LatitudeNorth = max.Lat;
      LongitudeEast = max.Lon;

      Bitmap = bitmap;
    }

    /// <summary>
    /// Any pixel with nonzero alpha counts as content, however faint.
    /// </summary>
    static CRBoundsPoint GetBoundingPixels(SKBitmap bitmap) {
      SKColor[] pixels = bitmap.Pixels;
      CRBoundsPoint bounds = new CRBoundsPoint();

      for (int y = 0; y < bitmap.Height; y++) {
        int yOffset = y * bitmap.Width;
        for (int x = 0; x < bitmap.Width; x++) {
          if (pixels[yOffset + x].Alpha != 0) {
            bounds.AddPoint(new System.Drawing.Point(x, y));
          }
        }
      }

      return bounds;
    }

    /// <summary>
    /// Divides the UTM corner spans by the pixel size, so the result is only correct while the
    /// edges and Bitmap describe the same extent.
    /// </summary>
    public SRVectorD2 GetMetersPerPixel() {
      LatLngUTMConverter converter = new LatLngUTMConverter();
      UTMPoint utmMin = converter.convertLatLngToUtm(LatitudeSouth, LongitudeWest);
      UTMPoint utmMax = converter.convertLatLngToUtm(LatitudeNorth, LongitudeEast);

      double metersPerPixelX = (utmMax.Easting - utmMin.Easting) / Bitmap.Width;
      double metersPerPixelY = (utmMax.Northing - utmMin.Northing) / Bitmap.Height;

      return new SRVectorD2(metersPerPixelX, metersPerPixelY);
    }

    /// <summary>
    /// Counts pixels with nonzero alpha, matching the content test that Trim uses.
    /// </summary>
    public int GetOpaquePixelCount() {
      return Bitmap.Pixels.Where(pixel => pixel.Alpha != 0).Count();
    }
  }
}

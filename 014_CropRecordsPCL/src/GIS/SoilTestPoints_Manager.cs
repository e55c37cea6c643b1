/*
 * Turns the first PNG ground overlay of a KMZ into soil test points. Five zones are defined by
 * fixed colors, and zone 4 matches either of two greens. CreateSoilTestPointsImage returns the
 * chosen pixels together with the PNG. CreateSoilTestPointsShp maps each pixel linearly into the
 * overlay's latitude and longitude box and writes it as a point record, with a DBF row that holds
 * the zone name. Both methods use thresholds 3 and 1. Without a PNG ground overlay there are no
 * points.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Images;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CropRecordsPCL.GIS;

public static class SoilTestPoints_Manager
{
    /// <summary>
    /// The order of this list sets the order of the results. FromArgb(r, g, b) gives an opaque
    /// color, so each packed value has alpha 255.
    /// </summary>
    public static List<BlobDetectionConfig> BlobDetectionConfigs()
    {
        var result = new List<BlobDetectionConfig>();
        result.Add(new BlobDetectionConfig("1", new[] { (Color.FromArgb(236, 52, 0)).ToArgb() }));
        result.Add(new BlobDetectionConfig("2", new[] { Color.FromArgb(247, 164, 0).ToArgb() }));
        result.Add(new BlobDetectionConfig("3", new[] { Color.FromArgb(255, 255, 0).ToArgb() }));
        result.Add(new BlobDetectionConfig("4", new[] { Color.FromArgb(110, 199, 0).ToArgb(), Color.FromArgb(82, 184, 0).ToArgb() }));
        result.Add(new BlobDetectionConfig("5", new[] { Color.FromArgb(0, 128, 0).ToArgb() }));
        return result;
    }

    public static CreateSoilTestPointImageResult CreateSoilTestPointsImage(CRKmz kmz, int pointsPerZone)
    {
        var result = new CreateSoilTestPointImageResult();

        var upperPixelThreshold = 3;
        int lowerPixelThreshold = 1;

        // The match is on the exact type, so subclasses are not taken, and only the first match is
        // used.
        var overlay = kmz.Overlays.Where(t => t.GetType().Equals(typeof(CRGIS_GroundOverlay)))
            .Select(t => t).FirstOrDefault();
        if ((overlay != null))
        {
            var groundOverlay = overlay as CRGIS_GroundOverlay;

            // The extension check ignores case through ToLower.
            if (groundOverlay.OverlayFileName.ToLower().EndsWith(".png"))
            {
                var png = new CR_PNG(groundOverlay.OverlayFileName, groundOverlay.Overlay);

                // Both fields stay null when no PNG ground overlay is found.
                result.PNG = png;
                result.SoilTestPoints = SoilTestPoints.GetSoilTestPoints(png, pointsPerZone, false,
                    upperPixelThreshold, lowerPixelThreshold);
                
            }
        }

        return result;
    }

    public static ShapeFile CreateSoilTestPointsShp(CRKmz kmz, int pointsPerZone, bool printDiagnostics)
    {
        var stopWatch = new System.Diagnostics.Stopwatch();
        stopWatch.Start();
        var shp = new ShapeFile();
        shp.ShapeType = ShapeType.Point;
        var dbf = new CR_DBF();
        var column1 = new CR_DBF_Column();
        column1.ColumnType = CR_DBF_ColumnType.Character;
        // A Character field of 20 characters; the zone names "1" to "5" fit in it.
        column1.FieldLength = 20;
        column1.DecimalCount = 0;
        column1.ColumnNumber = 0;
        column1.FieldName = "AUTO_ID";
        dbf.Columns.Add(column1);

        var overlay = kmz.Overlays.Where(t => t.GetType().Equals(typeof(CRGIS_GroundOverlay)))
            .Select(t => t).FirstOrDefault();
        if ((overlay != null)) { 

            var groundOverlay = overlay as CRGIS_GroundOverlay;
            if (groundOverlay.OverlayFileName.ToLower().EndsWith(".png"))
            {
                var png = new CR_PNG(groundOverlay.OverlayFileName, groundOverlay.Overlay);

                var soilTestPointsResults = SoilTestPoints.GetSoilTestPoints(png, pointsPerZone, printDiagnostics, 3, 1);
                foreach (var soilTestPointsResult in soilTestPointsResults)
                {
                    var zoneName = soilTestPointsResult.ZoneName;
                    foreach (var point in soilTestPointsResult.points)
                    {
                        var pX = point.Item1;
                        var pY = point.Item2;

                        // Longitude is West plus the pixel's share of the width; with West -100,
                        // East -99, pX 250 and width 1000, it is -99.75.
                        var longitude = groundOverlay.Longitude_West + (groundOverlay.Longitude_East -
                                                                        groundOverlay.Longitude_West) *
                                        Convert.ToDouble(pX) / Convert.ToDouble(png.imageWidth);

                        // Latitude is measured down from North, because row 0 is the top of the
                        // image; with North 40, South 39, pY 250 and height 1000, it is 39.75.
                        var latitude = groundOverlay.Latitude_North - (groundOverlay.Latitude_North - groundOverlay.Latitude_South) * Convert.ToDouble(pY) / Convert.ToDouble(png.imageHeight);

                        AddRow(shp, dbf, latitude, longitude, zoneName);
                    }
                }
            }
        }

        // The DBF is attached at the end, so an empty shapefile still carries the AUTO_ID column.
        shp.CR_DBF = dbf;
        stopWatch.Stop();
        return shp;
    }

    /// <summary>
    /// Adds the point record and its DBF row together, so the n-th record matches the n-th row. X
    /// holds the longitude and Y the latitude.
    /// </summary>
    private static void  AddRow(ShapeFile shp, CR_DBF dbf, double lat, double lon, string text)
    {
        var point = new PointRecord();
        point.X = lon;
        point.Y = lat;

        shp.Records.Add(point);


        var row = new CR_DBF_Row();
        var character = new CR_DBF_Character_Cell();
        character.Value = text;
        row.Cells.Add(character);

        dbf.Rows.Add(row);

    }
}

public class CreateSoilTestPointImageResult
{
    public CR_PNG PNG;
    public List<SoilTestPointsResult> SoilTestPoints;
}

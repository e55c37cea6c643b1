/*
 * Extension methods that turn the records of a shapefile into drawing primitives and WKT. Polygon
 * records become colored multipolygons and point records become labeled points. For WKT, clockwise
 * parts become outer rings, and each counterclockwise part is attached as a hole to the first
 * outer ring that contains its first point. WKT points are built in (Y, X) order, and each ring's
 * point order is reversed. Shapefiles that are not of polygon type give an empty WKT string.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.WKT;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS;

public static class ShapeFile_Manager
{
    /// <summary>
    /// Gives one CRMultiPolygon per polygon record and turns each part into its own CRPolygon
    /// whatever its winding. Records of other types are skipped.
    /// </summary>
    public static List<CRMultiPolygon> GetPolygons(this ShapeFile shapeFile)
    {
        var result = new List<CRMultiPolygon>();


        foreach (var shapeFileRecord in shapeFile.Records)
        {
            if (shapeFileRecord is PolygonRecord polygonRecord)
            {

                var polygons = new List<CRPolygon>();
                foreach (var polygonPart in polygonRecord.Parts)
                {
                    var polygonForMap = new CRPolygon();
                    foreach (var polygonPartPoint in polygonPart.Points)
                    {
                        polygonForMap.Points.Add(new SRVectorD2(polygonPartPoint.X, polygonPartPoint.Y));
                    }

                    polygons.Add(polygonForMap);
                }

                var multiPolygon = new CRMultiPolygon(polygons)
                {
                    FillColor = SKColors.Blue,
                    StrokeColor = SKColors.Red
                };

                result.Add(multiPolygon);
            }
        }

        return result;
    }

 

    public static List<(SRVectorD2 Point, SKColor Color, float Radius, string Text)> GetPoints(this ShapeFile shapeFile)
    {
       var result = new List<(SRVectorD2 Point, SKColor Color, float Radius, string Text)>();


        foreach (var shapeFileRecord in shapeFile.Records)
        {
            if (shapeFileRecord is PointRecord pointRecord)
            {
                var label = "";
                // AUTO_ID wins over PointID when both columns exist; a point with neither column
                // gets an empty label.
                if (shapeFile.DoesColumnExist("AUTO_ID")) 
                {
                    // The DBF row is found by the record's RecordNumber.
                    label = shapeFile.GetStringValue("AUTO_ID", pointRecord.RecordNumber);
                }
                else if (shapeFile.DoesColumnExist("PointID"))
                {
                    label = shapeFile.GetStringValue("PointID", pointRecord.RecordNumber);
                }
                // Every point gets the same white color and radius 4.
                result.Add((new SRVectorD2(pointRecord.X, pointRecord.Y), SKColors.White, 4f, label));

            }
        }

        return result;


    }

    public static string ToWKT(this ShapeFile shapeFile)
    {
        string wkt = "";
        // Only the polygon shape type produces WKT; any other type returns the empty string.
        if (shapeFile.ShapeType == ShapeType.Polygon)
        {
            CRWKT_MultiPolygon polygonForPostgres = new CRWKT_MultiPolygon();

            foreach (var shapeFileRecord in shapeFile.Records)
            {
                if (shapeFileRecord is PolygonRecord polygonRecord)
                {
                    var polys = polygonRecord.ToWKTs();
                    polygonForPostgres.Polygons.AddRange(polys);
                }

            }

            // The combined multipolygon goes through the fixer before it is serialized.
            CRWKT_MultiPolygon_Fixer.FixCRMultiPolygon(polygonForPostgres);
            wkt = polygonForPostgres.ToString();
        }
        return wkt;


    }


    /// <summary>
    /// Splits the parts by winding into outer rings and holes, and returns one WKT polygon per
    /// clockwise part.
    /// </summary>
    public static List<CRWKT_MultiPolygon_Polygon> ToWKTs(this PolygonRecord polygonRecord)
    {
        var result = new List<CRWKT_MultiPolygon_Polygon>();

        var clockwiseParts = new List<PolygonPart>();
        var counterclockwiseParts = new List<PolygonPart>();

        foreach (var polygonPart in polygonRecord.Parts)
        {
            if (polygonPart.IsClockwise())
            {
                clockwiseParts.Add(polygonPart);
            }
            else
            {
                counterclockwiseParts.Add(polygonPart);
            }
        }

        var clockwisePolygonsWithCounterclockwise = new Dictionary<PolygonPart, CRWKT_MultiPolygon_Polygon>();

        foreach (var clockwisePart in clockwiseParts)
        {
            // Each clockwise part starts its own polygon and is used as its dictionary key.
            var ring = PolygonPart_To_WKT_MultiPolygon_Polygon_Ring(clockwisePart);

            var polygonNew = new CRWKT_MultiPolygon_Polygon();
            polygonNew.Rings.Add(ring);
            clockwisePolygonsWithCounterclockwise.Add(clockwisePart, polygonNew);
        }

        foreach (var counterclockwisePart in counterclockwiseParts)
        {
            // An empty counterclockwise part is skipped, because its first point is needed for the
            // containment test.
            if (counterclockwisePart.NumPoints > 0)
            {
                foreach (var clockwisePart in clockwiseParts)
                {
                    var polygon = clockwisePolygonsWithCounterclockwise[clockwisePart];

                    // Passes the hole's first point as (Y, X) to match the ring points. Outer
                    // rings are tried in the order of clockwiseParts and the first match wins. A
                    // hole that lies in no outer ring is dropped.
                    if (polygon.ContainsPoint(counterclockwisePart.Points[0].Y, counterclockwisePart.Points[0].X))
                    {
                        var ring = PolygonPart_To_WKT_MultiPolygon_Polygon_Ring(counterclockwisePart);
                        polygon.Rings.Add(ring);
                        break;
                    }
                }
            }
        }

        // With no clockwise parts the result is empty, so a record that has only counterclockwise
        // parts produces nothing.
        if (clockwisePolygonsWithCounterclockwise.Count > 0)
        {
            foreach (var value in clockwisePolygonsWithCounterclockwise.Values)
            {
                result.Add(value);
            }
        }

        return result;
    }

    private static CRWKT_MultiPolygon_Polygon_Ring PolygonPart_To_WKT_MultiPolygon_Polygon_Ring(PolygonPart polygonPart)
    {
        var ring = new CRWKT_MultiPolygon_Polygon_Ring();
        foreach (var polygonPartPoint in polygonPart.Points)
        {
            // Y goes first and X second in every WKT point.
            var point = new WKTPoint(polygonPartPoint.Y, polygonPartPoint.X);
            ring.Points.Add(point);
        }

        // Reversing flips the winding: clockwise outer rings come out counterclockwise, and
        // counterclockwise holes come out clockwise.
        ring.Points.Reverse();
        return ring;
    }
}

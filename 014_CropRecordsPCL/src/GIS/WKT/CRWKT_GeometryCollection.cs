/*
 * Parses GEOMETRYCOLLECTION text into child point, polygon and multipolygon objects and merges
 * their bounding boxes into one. It can also write the collection back as WKT and test points
 * against the children. The parsing constructor strips the outer parentheses, splits the body into
 * one string per child and picks each child's type by its leading keyword. ContainsPoint checks
 * the merged box first, then asks each child in turn.
 */
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS.WKT
{
    public class CRWKT_GeometryCollection : CRWKT
    {
        public List<CRWKT> Geometries { get; set; } = new List<CRWKT>();

        public CRWKT_GeometryCollection()
        {
            GeometryType = CRWKT_GeometryType.GeometryCollection;
        }
        public CRWKT_GeometryCollection(string wkt)
        {
            GeometryType = CRWKT_GeometryType.GeometryCollection;
            try
            {
                // Starts inverted (min 180, max -180), so the first child's box replaces both
                // limits through Add.
                CRWKT_BoundingBox bb_GeomCol = new CRWKT_BoundingBox(180, -180, 180, -180);
                // For the exact empty form, or for text not starting with the keyword, no children
                // are read and BoundingBox is not assigned here.
                if (wkt != "GEOMETRYCOLLECTION ()" && wkt.StartsWith("GEOMETRYCOLLECTION", StringComparison.OrdinalIgnoreCase))
                {
                    string tempWKT = wkt.Substring("GEOMETRYCOLLECTION".Length, wkt.Length - "GEOMETRYCOLLECTION".Length).Trim();
                    tempWKT = tempWKT.Substring(1, tempWKT.Length - 2); // remove first and second parenthesis
                    var geos = String_Helper.SplitByCommasButNotInBrackets(tempWKT);
                    foreach (var geoString in geos)
                    {
                        // These prefix checks are case-sensitive. A child of any other type is
                        // skipped and adds nothing to the box.
                        if (geoString.StartsWith("MULTIPOLYGON"))
                        {
                            var multiPoly = new CRWKT_MultiPolygon(geoString);
                            bb_GeomCol.Add(multiPoly.BoundingBox);
                            Geometries.Add(multiPoly);
                        }
                        else if (geoString.StartsWith("POINT"))
                        {
                            var point = new CRWKT_Point(geoString);
                            bb_GeomCol.Add(point.BoundingBox);
                            Geometries.Add(point);
                        }
                        else if (geoString.StartsWith("POLYGON"))
                        {
                            var polygon = new CRWKT_Polygon(geoString);
                            bb_GeomCol.Add(polygon.BoundingBox);
                            Geometries.Add(polygon);
                        }
                    }
                    // Assigned only after every child parses. If one throws, the catch below keeps
                    // the earlier children in Geometries but assigns no merged box.
                    BoundingBox = bb_GeomCol;
                }

            }
            catch (Exception ex)
            {

            }
        }

        public override string ToString()
        {
            List<string> polyStrings = new List<string>();
            foreach (var poly in Geometries)
            {
                polyStrings.Add(poly.ToString());
            }
            return string.Format("GEOMETRYCOLLECTION ({0})", string.Join(",", polyStrings));
        }

        public override bool ContainsPoint(double lat, double lon)
        {
            if (BoundingBox.ContainsPoint(lat, lon))
            {
                foreach (var geo in Geometries)
                {
                    if (geo.ContainsPoint(lat, lon))
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }
    }
}

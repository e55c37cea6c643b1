/*
 * Extension that keeps those WKT geometries whose bounding-box test passes against a rectangle
 * built from the given limits.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CropRecordsPCL.GIS.WKT
{
    public static class CRWKT_Manager
    {
        public static List<CRWKT> FilterByBoundingBox(this List<CRWKT> wkts, double minLongitude, double maxLongitude, double minLatitude, double maxLatitude )
        {
            // Placeholders {0}–{3} are min latitude, max latitude, min longitude and max
            // longitude. Each vertex is written longitude first, the order the polygon parsers
            // read.
            string rectangleWkt = "POLYGON (({3} {0}, {3} {1}, {2} {1}, {2} {0}))";
            CRWKT rect = CRWKT.GetWKT(string.Format(CultureInfo.InvariantCulture, rectangleWkt, minLatitude, maxLatitude, minLongitude, maxLongitude));
            return wkts.Where((t) => { return t.BoundingBoxIntersects(rect); }).ToList();
        }
    }
}

/*
 * Runs the ring fixer on each ring of one polygon, in place; a polygon with no rings is left as it
 * is.
 */
using CropRecordsPCL.GIS.WKT;

namespace CropRecordsPCL
{
    public static class CRWKT_MultiPolygon_Polygon_Fixer
    {
        public static void FixMultiPolygonPolygon(this CRWKT_MultiPolygon_Polygon multiPolygonPolygon)
        {
            if (multiPolygonPolygon.Rings.Count == 0) return;

            foreach (var polygonRing in multiPolygonPolygon.Rings)
                polygonRing.FixMultiPolygonRing();
        }
    }
}

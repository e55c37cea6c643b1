/*
 * Closes the rings of every polygon in a multipolygon by calling the polygon fixer, which calls
 * the ring fixer on each ring; a multipolygon without polygons is left unchanged.
 */
using CropRecordsPCL.GIS.WKT;

namespace CropRecordsPCL
{
    public static class CRWKT_MultiPolygon_Fixer
    {
        public static void FixCRMultiPolygon(this CRWKT_MultiPolygon multiPolygon)
        {
            if (multiPolygon.Polygons.Count == 0) return;

            foreach (var multiPolygonPolygon in multiPolygon.Polygons)
                multiPolygonPolygon.FixMultiPolygonPolygon();
        }
    }
}

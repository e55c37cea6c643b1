/*
 * Validates a multipolygon: it needs at least one polygon, each polygon is checked in turn, and
 * the first failing polygon's message, which may come from one of its rings, is returned.
 */
using CropRecordsPCL.GIS.WKT;

namespace CropRecordsPCL
{
    public static class CRWKT_MultiPolygon_Validator
    {
        public static (bool, string) Validate(this CRWKT_MultiPolygon multiPolygon)
        {
            if (multiPolygon.Polygons.Count == 0)
                return (false, "No Polygons");

            foreach (var multiPolygonPolygon in multiPolygon.Polygons)
            {
                var (polygonValid, polygonError) = multiPolygonPolygon.Validate();
                if (!polygonValid)
                    return (false, polygonError);
            }

            return (true, "");
        }
    }
}

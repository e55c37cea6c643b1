/*
 * Checks one polygon by running the ring validator on each ring in order and stopping at the first
 * failure, whose message it returns; a polygon without rings fails, and success carries an empty
 * message.
 */
using CropRecordsPCL.GIS.WKT;

namespace CropRecordsPCL
{
    public static class CRWKT_MultiPolygon_Polygon_Validator
    {
        public static (bool, string) Validate(this CRWKT_MultiPolygon_Polygon multiPolygonPolygon)
        {
            if (multiPolygonPolygon.Rings.Count == 0)
                return (false, "No Polygon Rings");

            foreach (var polygonRing in multiPolygonPolygon.Rings)
            {
                var (ringValid, ringError) = polygonRing.Validate();
                if (!ringValid)
                    return (false, ringError);
            }

            return (true, "");
        }
    }
}

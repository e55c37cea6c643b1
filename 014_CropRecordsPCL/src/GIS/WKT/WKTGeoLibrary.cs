/*
 * Parses two WKT strings with GeoLibrary and reports whether they intersect; nothing here catches
 * parsing exceptions.
 */
using GeoLibrary.Model;

namespace CropRecordsPCL.GIS.WKT
{
    public class WKTGeoLibrary
    {
        public static bool Intersect(string wkt1, string wkt2)
        {
            /// GeoLibrary Geometry
            var geo1 = GeoLibrary.Model.Geometry.FromWkt(wkt1);
            var geo2 = GeoLibrary.Model.Geometry.FromWkt(wkt2);
            return geo1.IsIntersects(geo2);
        }
    }

}

/*
 * Axis-aligned latitude/longitude box used to prefilter geometry tests. It can test overlap with
 * another box, test a point, give its center, and grow to cover another box.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS.WKT
{
    public class CRWKT_BoundingBox
    {
        public double MinLongitude { get; set; }
        public double MaxLongitude { get; set; }
        public double MinLatitude { get; set; }
        public double MaxLatitude { get; set; }

        public CRWKT_BoundingBox() { }
        /// <summary>
        /// The argument order is min latitude, max latitude, min longitude, max longitude.
        /// GeometryCollection passes (180, -180, 180, -180) to start an inverted box that Add then
        /// grows.
        /// </summary>
        public CRWKT_BoundingBox(double minLatitude, double maxLatitude, double minLongitude, double maxLongitude)
        {
            MinLatitude = minLatitude;
            MaxLatitude = maxLatitude;

            MinLongitude = minLongitude;
            MaxLongitude = maxLongitude;

        }
        //http://www.java-gaming.org/index.php?topic=22590.0
        public static bool Intersects(CRWKT_BoundingBox b1, CRWKT_BoundingBox b2)
        {
            // Boxes overlap unless one lies wholly beyond the other on an axis. Shared edges count
            // as overlap, so longitudes 0–10 and 10–20 intersect.
            return !(b1.MaxLongitude < b2.MinLongitude || b2.MaxLongitude < b1.MinLongitude || b1.MaxLatitude < b2.MinLatitude || b2.MaxLatitude < b1.MinLatitude);
        }
        public bool ContainsPoint(double lat, double lon)
        {
            return !(lat < MinLatitude || lat > MaxLatitude || lon > MaxLongitude || lon < MinLongitude);
        }

        public CRLatLon CenterPoint()
        {
            return new CRLatLon((MaxLatitude + MinLatitude)/2, (MaxLongitude + MinLongitude)/2);
        }

        /// <summary>
        /// Grows to the union; latitudes 0..5 plus 3..9 give 0..9.
        /// </summary>
        public void Add(CRWKT_BoundingBox other)
        {
            if (MinLatitude > other.MinLatitude) MinLatitude = other.MinLatitude;
            if (MaxLatitude < other.MaxLatitude) MaxLatitude = other.MaxLatitude;

            if (MinLongitude > other.MinLongitude) MinLongitude = other.MinLongitude;
            if (MaxLongitude < other.MaxLongitude) MaxLongitude = other.MaxLongitude;
        }
    }
}

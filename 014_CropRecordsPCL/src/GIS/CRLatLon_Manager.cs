/*
 * Computes the great-circle distance between two lat/lon points. Extension shortcuts look up Web
 * Mercator tiles for a CRLatLon through CRWebMercator.
 */
namespace CropRecordsPCL.GIS
{
    public static class CRLatLon_Manager
    {
        public static double DistanceTo(double lat1, double lon1, double lat2, double lon2, char unit = 'K')
        {
            double rlat1 = System.Math.PI * lat1 / 180;
            double rlat2 = System.Math.PI * lat2 / 180;
            double theta = lon1 - lon2;
            double rtheta = System.Math.PI * theta / 180;
            // Cosine of the central angle, from the spherical law of cosines.
            double dist =
                System.Math.Sin(rlat1) * System.Math.Sin(rlat2) + System.Math.Cos(rlat1) *
                System.Math.Cos(rlat2) * System.Math.Cos(rtheta);
            // The cosine is clamped to [-1, 1] so rounding on identical or antipodal points cannot
            // make Acos return NaN.
            dist = System.Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, dist)));
            dist = dist * 180 / System.Math.PI;
            // Degrees are turned into nautical miles (60 per degree) and then statute miles
            // (1.1515 per nautical mile). One degree apart is 69.09 miles, or about 111.19 km with
            // the default unit.
            dist = dist * 60 * 1.1515;

            // Lowercase 'm' gives meters, and any unlisted character falls through to miles, the
            // same as 'M'.
            switch (unit)
            {
                case 'K': //Kilometers -> default
                    return dist * 1.609344;
                case 'N': //Nautical Miles 
                    return dist * 0.8684;
                case 'M': //Miles
                    return dist;
                case 'm':
                    return dist * 1609.344;
            }
            return dist;
        }

        public static CRTileInfo GetTileAtLatLon(this CRLatLon crLatLon, int zoom)
        {
            // CRWebMercator takes zoom first, then latitude and longitude.
            return CRWebMercator.GetTileAtLatLon(zoom, crLatLon.Lat, crLatLon.Lon);
        }

        public static CRTilePosition GetTilePositionAtLatLon(this CRLatLon crLatLon, int zoom)
        {
            return CRWebMercator.GetTilePositionAtLatLon(zoom, crLatLon.Lat, crLatLon.Lon);
        }
    }
}

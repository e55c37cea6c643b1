// Stand-in for the CoordinateSharp package (not served here): a WGS84 latitude/longitude with
// its UTM position, great-circle distance and move, and the day's sunrise. Only the members the
// project calls; the math is standard (transverse Mercator series, NOAA sunrise equation).
namespace CoordinateSharp
{
    public class Coordinate
    {
        public Coordinate()
        {
            Latitude = new CoordinatePart(0, CoordinateType.Lat);
            Longitude = new CoordinatePart(0, CoordinateType.Long);
        }

        public Coordinate(double lat, double longi)
        {
            Latitude = new CoordinatePart(lat, CoordinateType.Lat);
            Longitude = new CoordinatePart(longi, CoordinateType.Long);
        }

        public CoordinatePart Latitude { get; set; }

        public CoordinatePart Longitude { get; set; }

        /// <summary>
        /// The date (UTC) the celestial values are computed for.
        /// </summary>
        public DateTime GeoDate { get; set; } = DateTime.UtcNow.Date;

        public UniversalTransverseMercator UTM
        {
            get { return UniversalTransverseMercator.FromLatLong(Latitude.DecimalDegree, Longitude.DecimalDegree); }
        }

        public Celestial CelestialInfo
        {
            get { return new Celestial(Latitude.DecimalDegree, Longitude.DecimalDegree, GeoDate); }
        }

        /// <summary>
        /// Great-circle (haversine) distance on the sphere of radius 6371 km.
        /// </summary>
        public Distance Get_Distance_From_Coordinate(Coordinate other)
        {
            double p1 = Latitude.ToRadians(), p2 = other.Latitude.ToRadians();
            double dp = p2 - p1, dl = other.Longitude.ToRadians() - Longitude.ToRadians();
            double a = Math.Sin(dp / 2) * Math.Sin(dp / 2) + Math.Cos(p1) * Math.Cos(p2) * Math.Sin(dl / 2) * Math.Sin(dl / 2);
            return new Distance(2 * Distance.EarthRadiusMeters * Math.Asin(Math.Min(1, Math.Sqrt(a))));
        }

        /// <summary>
        /// Moves this coordinate the given distance (m) along the bearing (degrees from north).
        /// </summary>
        public void Move(double distance, double bearing, Shape shape)
        {
            // The shape argument is ignored here, so every move is on a sphere of radius 6371 km;
            // CoordinateSharp moves along the ellipsoid when it is given Shape.Ellipsoid.
            double d = distance / Distance.EarthRadiusMeters, b = bearing * Math.PI / 180;
            double p1 = Latitude.ToRadians(), l1 = Longitude.ToRadians();
            double p2 = Math.Asin(Math.Sin(p1) * Math.Cos(d) + Math.Cos(p1) * Math.Sin(d) * Math.Cos(b));
            double l2 = l1 + Math.Atan2(Math.Sin(b) * Math.Sin(d) * Math.Cos(p1), Math.Cos(d) - Math.Sin(p1) * Math.Sin(p2));
            Latitude = new CoordinatePart(p2 * 180 / Math.PI, CoordinateType.Lat);
            Longitude = new CoordinatePart((l2 * 180 / Math.PI + 540) % 360 - 180, CoordinateType.Long);
        }
    }

    public class CoordinatePart
    {
        public CoordinatePart(double value, CoordinateType type)
        {
            DecimalDegree = value;
            Position = type == CoordinateType.Lat
                ? (value < 0 ? CoordinatesPosition.S : CoordinatesPosition.N)
                : (value < 0 ? CoordinatesPosition.W : CoordinatesPosition.E);
        }

        public CoordinatePart(int deg, int min, double sec, CoordinatesPosition position)
        {
            double value = deg + min / 60.0 + sec / 3600.0;
            DecimalDegree = position == CoordinatesPosition.S || position == CoordinatesPosition.W ? -value : value;
            Position = position;
        }

        public double DecimalDegree { get; }

        public CoordinatesPosition Position { get; }

        /// <summary>
        /// The whole degrees, minutes and seconds of the unsigned value; Position gives the side.
        /// </summary>
        public int Degrees => (int)Math.Abs(DecimalDegree);

        public int Minutes => (int)((Math.Abs(DecimalDegree) - Degrees) * 60);

        public double Seconds => ((Math.Abs(DecimalDegree) - Degrees) * 60 - Minutes) * 60;

        public double ToDouble()
        {
            return DecimalDegree;
        }

        public double ToRadians()
        {
            return DecimalDegree * Math.PI / 180;
        }
    }

    public class Distance
    {
        internal const double EarthRadiusMeters = 6371000;

        public Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }
    }

    public class Celestial
    {
        internal Celestial(double lat, double lon, DateTime date)
        {
            // NOAA sunrise equation for the given UTC date; null when the sun does not rise.
            double n = Math.Floor((date.Date - new DateTime(2000, 1, 1, 12, 0, 0, DateTimeKind.Utc)).TotalDays + 0.5 + 0.0008);
            double jStar = n - lon / 360;
            double m = (357.5291 + 0.98560028 * jStar) % 360;
            double mr = m * Math.PI / 180;
            double c = 1.9148 * Math.Sin(mr) + 0.02 * Math.Sin(2 * mr) + 0.0003 * Math.Sin(3 * mr);
            double lambda = ((m + c + 180 + 102.9372) % 360) * Math.PI / 180;
            double jTransit = 2451545.0 + jStar + 0.0053 * Math.Sin(mr) - 0.0069 * Math.Sin(2 * lambda);
            double sinDec = Math.Sin(lambda) * Math.Sin(23.4397 * Math.PI / 180);
            double cosDec = Math.Cos(Math.Asin(sinDec));
            double phi = lat * Math.PI / 180;
            double cosW = (Math.Sin(-0.833 * Math.PI / 180) - Math.Sin(phi) * sinDec) / (Math.Cos(phi) * cosDec);
            if (cosW >= -1 && cosW <= 1)
            {
                double jRise = jTransit - Math.Acos(cosW) * 180 / Math.PI / 360;
                SunRise = new DateTime(2000, 1, 1, 12, 0, 0, DateTimeKind.Utc).AddDays(jRise - 2451545.0);
            }
        }

        public DateTime? SunRise { get; }
    }

    public class UniversalTransverseMercator
    {
        private const double A = 6378137.0;
        private const double F = 1 / 298.257223563;
        private const double K0 = 0.9996;

        public UniversalTransverseMercator(string latZone, int longZone, double easting, double northing)
        {
            LatZone = latZone;
            LongZone = longZone;
            Easting = easting;
            Northing = northing;
        }

        public string LatZone { get; }
        public int LongZone { get; }
        public double Easting { get; }
        public double Northing { get; }

        internal static UniversalTransverseMercator FromLatLong(double lat, double lon)
        {
            int zone = (int)Math.Floor((lon + 180) / 6) + 1;
            if (zone > 60) zone = 60;
            // Norway and Svalbard exceptions.
            if (lat >= 56 && lat < 64 && lon >= 3 && lon < 12) zone = 32;
            if (lat >= 72 && lat < 84)
            {
                if (lon >= 0 && lon < 9) zone = 31;
                else if (lon >= 9 && lon < 21) zone = 33;
                else if (lon >= 21 && lon < 33) zone = 35;
                else if (lon >= 33 && lon < 42) zone = 37;
            }
            double e2 = F * (2 - F), ep2 = e2 / (1 - e2);
            double phi = lat * Math.PI / 180, lam = lon * Math.PI / 180, lam0 = ((zone - 1) * 6 - 180 + 3) * Math.PI / 180;
            double nu = A / Math.Sqrt(1 - e2 * Math.Sin(phi) * Math.Sin(phi));
            double t = Math.Tan(phi) * Math.Tan(phi), c = ep2 * Math.Cos(phi) * Math.Cos(phi);
            double a = Math.Cos(phi) * (lam - lam0);
            double m = MeridianArc(phi, e2);
            double easting = K0 * nu * (a + (1 - t + c) * Math.Pow(a, 3) / 6 + (5 - 18 * t + t * t + 72 * c - 58 * ep2) * Math.Pow(a, 5) / 120) + 500000;
            double northing = K0 * (m + nu * Math.Tan(phi) * (a * a / 2 + (5 - t + 9 * c + 4 * c * c) * Math.Pow(a, 4) / 24
                + (61 - 58 * t + t * t + 600 * c - 330 * ep2) * Math.Pow(a, 6) / 720));
            if (lat < 0) northing += 10000000;
            const string letters = "CDEFGHJKLMNPQRSTUVWXX";
            // Latitudes above 84 or below -80 are clamped to band X or C and still get a UTM
            // position in this stub, whereas CoordinateSharp gives a polar stereographic (UPS)
            // position there.
            int index = (int)Math.Floor((Math.Max(-80, Math.Min(84, lat)) + 80) / 8);
            return new UniversalTransverseMercator(letters[Math.Min(index, letters.Length - 1)].ToString(), zone, easting, northing);
        }

        public static Coordinate ConvertUTMtoLatLong(UniversalTransverseMercator utm)
        {
            double e2 = F * (2 - F), ep2 = e2 / (1 - e2);
            bool south = string.Compare(utm.LatZone.ToUpperInvariant(), "N", StringComparison.Ordinal) < 0;
            double x = utm.Easting - 500000, y = south ? utm.Northing - 10000000 : utm.Northing;
            double m = y / K0;
            double mu = m / (A * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            double e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            double phi1 = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu)
                + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + (151 * Math.Pow(e1, 3) / 96) * Math.Sin(6 * mu);
            double n1 = A / Math.Sqrt(1 - e2 * Math.Sin(phi1) * Math.Sin(phi1));
            double t1 = Math.Tan(phi1) * Math.Tan(phi1), c1 = ep2 * Math.Cos(phi1) * Math.Cos(phi1);
            double r1 = A * (1 - e2) / Math.Pow(1 - e2 * Math.Sin(phi1) * Math.Sin(phi1), 1.5);
            double d = x / (n1 * K0);
            double lat = phi1 - (n1 * Math.Tan(phi1) / r1) * (d * d / 2 - (5 + 3 * t1 + 10 * c1 - 4 * c1 * c1 - 9 * ep2) * Math.Pow(d, 4) / 24
                + (61 + 90 * t1 + 298 * c1 + 45 * t1 * t1 - 252 * ep2 - 3 * c1 * c1) * Math.Pow(d, 6) / 720);
            double lon = (d - (1 + 2 * t1 + c1) * Math.Pow(d, 3) / 6 + (5 - 2 * c1 + 28 * t1 - 3 * c1 * c1 + 8 * ep2 + 24 * t1 * t1) * Math.Pow(d, 5) / 120) / Math.Cos(phi1);
            double lon0 = (utm.LongZone - 1) * 6 - 180 + 3;
            return new Coordinate(lat * 180 / Math.PI, lon0 + lon * 180 / Math.PI);
        }

        private static double MeridianArc(double phi, double e2)
        {
            return A * ((1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256) * phi
                - (3 * e2 / 8 + 3 * e2 * e2 / 32 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(2 * phi)
                + (15 * e2 * e2 / 256 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(4 * phi)
                - (35 * e2 * e2 * e2 / 3072) * Math.Sin(6 * phi));
        }
    }
}

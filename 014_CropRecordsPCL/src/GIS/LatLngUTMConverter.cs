/*
 * Converts between latitude/longitude in degrees and UTM easting, northing and zone on a chosen
 * reference ellipsoid, using transverse Mercator series with a scale factor of 0.9996. The
 * constructor picks the ellipsoid by exact datum name through setEllipsoid. That call fills the
 * semi-major axis and squared eccentricity that both conversion directions read, or raises a flag
 * for an unknown name that makes the forward conversion throw. The forward path picks a zone
 * number, applying the Norway and Svalbard exceptions, then derives the central meridian and
 * computes easting and northing. The reverse path recovers latitude from the northing through a
 * footpoint latitude. One further method hands the forward conversion to the CoordinateSharp
 * library instead.
 */
using CoordinateSharp;
using CropRecordsPCL.GIS;
using System;

namespace CropRecordsPCL.GIS
{
    /**
	* Class to convert Lat/Lon coordinates to UTM and vice versa.
	*/
    [Serializable]
    public class LatLngUTMConverter
    {
        /// <summary>
        /// Datum used when the constructor gets no name, or a null or empty one; it matches one of
        /// the setEllipsoid cases exactly.
        /// </summary>
        private string datumName = "WGS 84";
        /// <summary>
        /// Semi-major axis of the chosen ellipsoid in meters; it stays 0 when setEllipsoid does not
        /// recognise the datum.
        /// </summary>
        private double a;
        /// <summary>
        /// Squared first eccentricity of the ellipsoid, read by both conversion directions; it also
        /// stays 0 for an unrecognised datum.
        /// </summary>
        private double eccSquared;
        /// <summary>
        /// Only the default branch of setEllipsoid sets this to true, meaning the datum had no
        /// known constants; the forward series conversion throws while it is true.
        /// </summary>
        private bool status;

        public LatLngUTMConverter()
        {
            setEllipsoid(datumName);
        }

        /// <summary>
        /// A null or empty name keeps the WGS 84 default. Any other name must match a setEllipsoid
        /// case exactly, including letter case and spaces, or the instance is flagged as unknown.
        /// </summary>
        public LatLngUTMConverter(string datumNameIn)
        {
            if (!String.IsNullOrEmpty(datumNameIn))
            {
                datumName = datumNameIn;
            }
            setEllipsoid(datumName);
        }

        private double toRadians(double grad)
        {
            return grad * Math.PI / 180.0;
        }

        /// <summary>
        /// Maps a latitude to its 8-degree band letter, from C starting at -80 up to X, whose band
        /// runs from 72 to 84 inclusive; anything outside -80..84, including NaN, keeps Z. Each
        /// band includes its lower edge, so 52.4 falls in 48..56 and gives U, and exactly 0 gives
        /// N.
        /// </summary>
        private string getUtmLetterDesignator(double latitude)
        {
            // This is here as an error flag to show that the Latitude is outside the UTM limits
            string LetterDesignator = "Z";
            if ((84 >= latitude) && (latitude >= 72)) LetterDesignator = "X";
            else if ((72 > latitude) && (latitude >= 64)) LetterDesignator = "W";
            else if ((64 > latitude) && (latitude >= 56)) LetterDesignator = "V";
            else if ((56 > latitude) && (latitude >= 48)) LetterDesignator = "U";
            else if ((48 > latitude) && (latitude >= 40)) LetterDesignator = "T";
            else if ((40 > latitude) && (latitude >= 32)) LetterDesignator = "S";
            else if ((32 > latitude) && (latitude >= 24)) LetterDesignator = "R";
            else if ((24 > latitude) && (latitude >= 16)) LetterDesignator = "Q";
            else if ((16 > latitude) && (latitude >= 8)) LetterDesignator = "P";
            else if ((8 > latitude) && (latitude >= 0)) LetterDesignator = "N";
            else if ((0 > latitude) && (latitude >= -8)) LetterDesignator = "M";
            else if ((-8 > latitude) && (latitude >= -16)) LetterDesignator = "L";
            else if ((-16 > latitude) && (latitude >= -24)) LetterDesignator = "K";
            else if ((-24 > latitude) && (latitude >= -32)) LetterDesignator = "J";
            else if ((-32 > latitude) && (latitude >= -40)) LetterDesignator = "H";
            else if ((-40 > latitude) && (latitude >= -48)) LetterDesignator = "G";
            else if ((-48 > latitude) && (latitude >= -56)) LetterDesignator = "F";
            else if ((-56 > latitude) && (latitude >= -64)) LetterDesignator = "E";
            else if ((-64 > latitude) && (latitude >= -72)) LetterDesignator = "D";
            else if ((-72 > latitude) && (latitude >= -80)) LetterDesignator = "C";
            return LetterDesignator;
        }

        /// <summary>
        /// Converts through CoordinateSharp rather than the series below, so it ignores this
        /// instance's ellipsoid fields and the status flag; the zone number and letter come from
        /// the library's longitude zone and latitude zone.
        /// </summary>
        public UTMPoint convertLatLngToUtmGERARDSVERSION(double latitude, double longitude)
        {
            var utmCoor = new Coordinate(latitude, longitude);
            return new UTMPoint()
            {
                Easting = utmCoor.UTM.Easting,
                Northing = utmCoor.UTM.Northing,
                ZoneNumber = utmCoor.UTM.LongZone,
                ZoneLetter = utmCoor.UTM.LatZone
            };
        }

        public UTMPoint convertLatLngToUtm(double latitude, double longitude)
        {
            // int.MinValue lies outside 1..60, so the override test further down never fires and
            // the zone is computed from the position.
            return convertLatLngToUtm(latitude, longitude, int.MinValue); //this just ignores the override
        }

        /// <summary>
        /// Converts the two corners separately, reading Y as latitude and X as longitude; each
        /// corner gets its own zone, so corners on opposite sides of a zone line come back in
        /// different zones.
        /// </summary>
        public (UTMPoint Min, UTMPoint Max) convertLatLngToUtm(CRBounds bounds)
        {
            var min = convertLatLngToUtm(bounds.MinY, bounds.MinX);
            var max = convertLatLngToUtm(bounds.MaxY, bounds.MaxX);
            return (Min: min, Max: max);
        }

        public UTMPoint convertLatLngToUtm(double latitude, double longitude, int overrideUTMZone)
        {
            if (status) // If we don't know the constants, don't try the conversion.
                throw new Exception("No ecclipsoid data associated with unknown datum: " + datumName);

            int ZoneNumber;
            // From here on Lat holds the longitude in degrees, and the zone tests below compare it
            // against longitude limits.
            double Lat = longitude;
            double LatRad = toRadians(latitude);
            double LongRad = toRadians(Lat);

            // The Norway exceptions in this branch and the next force zone 32 and are tested
            // before the override, so a requested override is ignored for these positions.
            if ((Lat >= 8.0) && (Lat <= 13) && (latitude > 54.5) && (latitude < 58.0))
            {
                ZoneNumber = 32;
            }
            else if ((latitude >= 56.0) && (latitude < 64.0) && (Lat >= 3.0) && (Lat < 12.0))
            {
                ZoneNumber = 32;
            }
            else
            {
                // Standard 6-degree zones: longitude -104.4466 gives 75.5534 / 6 = 12.59,
                // truncated to 12, plus 1, so zone 13; a longitude of exactly 180 would give 61.
                ZoneNumber = (int)((Lat + 180) / 6) + 1;
                // An override from 1 to 60 replaces the computed zone, but the Svalbard block
                // below still runs afterwards and can replace it again.
                if (overrideUTMZone >= 1 && overrideUTMZone <= 60) ZoneNumber = overrideUTMZone;
                // Special zones for Svalbard
                if ((latitude >= 72.0) && (latitude < 84.0))
                {
                    // Between latitudes 72 and 84, longitudes 0 to 42 use only the odd zones 31,
                    // 33, 35 and 37; longitudes outside 0..42 keep the zone chosen earlier.
                    if ((Lat >= 0.0) && (Lat < 9.0)) ZoneNumber = 31;
                    else if ((Lat >= 9.0) && (Lat < 21.0)) ZoneNumber = 33;
                    else if ((Lat >= 21.0) && (Lat < 33.0)) ZoneNumber = 35;
                    else if ((Lat >= 33.0) && (Lat < 42.0)) ZoneNumber = 37;
                }
            }
            // +3 puts origin in middle of zone
            int LongOrigin = (ZoneNumber - 1) * 6 - 180 + 3;
            // Central meridian in radians; zone 13 gives (12 * 6) - 180 + 3 = -105 degrees.
            double LongOriginRad = toRadians(LongOrigin);

            string utmLetterDesignator = getUtmLetterDesignator(latitude);

            // Second eccentricity squared, e^2 / (1 - e^2), which the C term and both output
            // series use.
            double eccPrimeSquared = (eccSquared) / (1 - eccSquared);

            // N is the prime vertical radius of curvature at the latitude, T the squared tangent,
            // C the second-eccentricity cosine term and A the longitude offset from the central
            // meridian scaled by cos(latitude); the easting and northing series are built from
            // these.
            double N = a / Math.Sqrt(1 - eccSquared * Math.Sin(LatRad) * Math.Sin(LatRad));
            double T = Math.Tan(LatRad) * Math.Tan(LatRad);
            double C = eccPrimeSquared * Math.Cos(LatRad) * Math.Cos(LatRad);
            double A = Math.Cos(LatRad) * (LongRad - LongOriginRad);

            // M is the meridian arc length from the equator to the latitude in meters, expanded up
            // to the cube of the squared eccentricity.
            double M = a * ((1 - eccSquared / 4 - 3 * eccSquared * eccSquared / 64 - 5 * eccSquared * eccSquared * eccSquared / 256) * LatRad
                    - (3 * eccSquared / 8 + 3 * eccSquared * eccSquared / 32 + 45 * eccSquared * eccSquared * eccSquared / 1024) * Math.Sin(2 * LatRad)
                                + (15 * eccSquared * eccSquared / 256 + 45 * eccSquared * eccSquared * eccSquared / 1024) * Math.Sin(4 * LatRad)
                                - (35 * eccSquared * eccSquared * eccSquared / 3072) * Math.Sin(6 * LatRad));

            // Easting is the scaled series in A plus a 500000 m false easting, so a point on the
            // central meridian gets exactly 500000 and points to its west get less.
            double UTMEasting = (double)(0.9996 * N * (A + (1 - T + C) * A * A * A / 6
                            + (5 - 18 * T + T * T + 72 * C - 58 * eccPrimeSquared) * A * A * A * A * A / 120)
                            + 500000.0);

            double UTMNorthing = (double)(0.9996 * (M + N * Math.Tan(LatRad) * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * A * A * A * A / 24
                                   + (61 - 58 * T + T * T + 600 * C - 330 * eccPrimeSquared) * A * A * A * A * A * A / 720)));
            // Only latitudes strictly below 0 get the offset, which agrees with the band letter N
            // that latitude 0 receives.
            if (latitude < 0)
                UTMNorthing += 10000000.0; //10000000 meter offset for southern hemisphere

            return new UTMPoint()
            {
                Easting = UTMEasting,
                Northing = UTMNorthing,
                ZoneNumber = ZoneNumber,
                ZoneLetter = utmLetterDesignator
            };
        }

        /// <summary>
        /// Fills a and eccSquared on an exact, case-sensitive name match, and several names share
        /// constants, such as GRS 1980 and WGS 84; an unmatched name leaves both fields at 0 and
        /// sets status.
        /// </summary>
        private void setEllipsoid(string name)
        {
            switch (name)
            {
                case "Airy":
                    a = 6377563;
                    eccSquared = 0.00667054;
                    break;
                case "Australian National":
                    a = 6378160;
                    eccSquared = 0.006694542;
                    break;
                case "Bessel 1841":
                    a = 6377397;
                    eccSquared = 0.006674372;
                    break;
                case "Bessel 1841 Nambia":
                    a = 6377484;
                    eccSquared = 0.006674372;
                    break;
                case "Clarke 1866":
                    a = 6378206;
                    eccSquared = 0.006768658;
                    break;
                case "Clarke 1880":
                    a = 6378249;
                    eccSquared = 0.006803511;
                    break;
                case "Everest":
                    a = 6377276;
                    eccSquared = 0.006637847;
                    break;
                case "Fischer 1960 Mercury":
                    a = 6378166;
                    eccSquared = 0.006693422;
                    break;
                case "Fischer 1968":
                    a = 6378150;
                    eccSquared = 0.006693422;
                    break;
                case "GRS 1967":
                    a = 6378160;
                    eccSquared = 0.006694605;
                    break;
                case "GRS 1980":
                    a = 6378137;
                    eccSquared = 0.00669438;
                    break;
                case "Helmert 1906":
                    a = 6378200;
                    eccSquared = 0.006693422;
                    break;
                case "Hough":
                    a = 6378270;
                    eccSquared = 0.00672267;
                    break;
                case "International":
                    a = 6378388;
                    eccSquared = 0.00672267;
                    break;
                case "Krassovsky":
                    a = 6378245;
                    eccSquared = 0.006693422;
                    break;
                case "Modified Airy":
                    a = 6377340;
                    eccSquared = 0.00667054;
                    break;
                case "Modified Everest":
                    a = 6377304;
                    eccSquared = 0.006637847;
                    break;
                case "Modified Fischer 1960":
                    a = 6378155;
                    eccSquared = 0.006693422;
                    break;
                case "South American 1969":
                    a = 6378160;
                    eccSquared = 0.006694542;
                    break;
                case "WGS 60":
                    a = 6378165;
                    eccSquared = 0.006693422;
                    break;
                case "WGS 66":
                    a = 6378145;
                    eccSquared = 0.006694542;
                    break;
                case "WGS 72":
                    a = 6378135;
                    eccSquared = 0.006694318;
                    break;
                case "ED50":
                    a = 6378388;
                    eccSquared = 0.00672267;
                    break;

                //European Terrestrial Reference System 89 is essentially the same as WGS 84
                case "EUREF89":
                case "WGS 84":
                case "ETRS89":
                    a = 6378137;
                    eccSquared = 0.00669438;
                    break;
                default:
                    status = true;
                    break;
            }
        }

        public CRLatLon convertUtmToLatLng(double UTMEasting, double UTMNorthing, int UTMZoneNumber, string UTMZoneLetter)
        {
            var northernHemisphere = IsZoneLetterNorthernHemisphere(UTMZoneLetter);

            return this.convertUtmToLatLng(UTMEasting, UTMNorthing, UTMZoneNumber, northernHemisphere);
        }

        /// <summary>
        /// Only the uppercase letters N through X count as northern; lowercase letters, null and
        /// the Z flag from getUtmLetterDesignator all give false and so are treated as southern.
        /// </summary>
        public static bool IsZoneLetterNorthernHemisphere(string zoneLetter) => (("N" == zoneLetter) || ("P" == zoneLetter) || ("Q" == zoneLetter) || ("R" == zoneLetter) || ("S" == zoneLetter) || ("T" == zoneLetter) || ("U" == zoneLetter) || ("V" == zoneLetter) || ("W" == zoneLetter) || ("X" == zoneLetter)) ? true : false;

        /// <summary>
        /// Inverts the forward series using the same ellipsoid fields and does not read the status
        /// flag. It removes the false easting and, for southern points, the 10000000 m false
        /// northing, then works from the meridian arc.
        /// </summary>
        public CRLatLon convertUtmToLatLng(double UTMEasting, double UTMNorthing, int UTMZoneNumber, bool northernHemisphere)
        {
            double k0 = 0.9996;
            double e1 = (1 - Math.Sqrt(1 - eccSquared)) / (1 + Math.Sqrt(1 - eccSquared));
            double x = UTMEasting - 500000.0;
            double y = UTMNorthing;
            int zoneNumber = UTMZoneNumber;
            if (!northernHemisphere)
            {
                y = y - 10000000.0;
            }
            int LongOrigin = (zoneNumber - 1) * 6 - 180 + 3;

            double eccPrimeSquared = (eccSquared) / (1 - eccSquared);

            double M = y / k0;
            double mu = M / (a * (1 - eccSquared / 4 - 3 * eccSquared * eccSquared / 64 - 5 * eccSquared * eccSquared * eccSquared / 256));

            // Footpoint latitude phi1 is the latitude whose meridian arc equals the scaled
            // northing, computed from a series in e1.
            double phi1Rad = mu + (3 * e1 / 2 - 27 * e1 * e1 * e1 / 32) * Math.Sin(2 * mu)
                          + (21 * e1 * e1 / 16 - 55 * e1 * e1 * e1 * e1 / 32) * Math.Sin(4 * mu)
                                    + (151 * e1 * e1 * e1 / 96) * Math.Sin(6 * mu);

            double N1 = a / Math.Sqrt(1 - eccSquared * Math.Sin(phi1Rad) * Math.Sin(phi1Rad));
            double T1 = Math.Tan(phi1Rad) * Math.Tan(phi1Rad);
            double C1 = eccPrimeSquared * Math.Cos(phi1Rad) * Math.Cos(phi1Rad);
            double R1 = a * (1 - eccSquared) / Math.Pow(1 - eccSquared * Math.Sin(phi1Rad) * Math.Sin(phi1Rad), 1.5);
            // D is the easting offset divided by the scaled prime vertical radius at phi1; the
            // latitude and longitude corrections below are power series in D.
            double D = x / (N1 * k0);

            double lat = phi1Rad - (N1 * Math.Tan(phi1Rad) / R1) * (D * D / 2 - (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * eccPrimeSquared) * D * D * D * D / 24
                            + (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 252 * eccPrimeSquared - 3 * C1 * C1) * D * D * D * D * D * D / 720);
            lat = toDegrees(lat);

            double lon = (D - (1 + 2 * T1 + C1) * D * D * D / 6 + (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * eccPrimeSquared + 24 * T1 * T1)
                            * D * D * D * D * D / 120) / Math.Cos(phi1Rad);
            // Adds the central meridian of the given zone, so zone 13 adds -105 degrees.
            lon = LongOrigin + toDegrees(lon);

            return new CRLatLon(lat, lon);
        }

        private double toDegrees(double rad)
        {

            return rad / Math.PI * 180.0;
        }
    }
}

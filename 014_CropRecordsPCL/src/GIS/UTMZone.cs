/*
 * Converts a UTM easting, northing and zone to latitude/longitude on the WGS 84 ellipsoid, working
 * in kilometers. It first scales the offsets from the false origin by k0 times A. A three-term
 * series then gives intermediate values E and w, and from these a first estimate of the tangent of
 * latitude. That estimate is refined iteratively before the arctangents are taken and the zone's
 * central meridian is added.
 */
using System;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS
{
    public class UTMZone
    {
        public static CRLatLon UTM_To_LatLon(double easting, double northing, int utmZone, bool northernHemisphere)
        {
            double UTMEasting = easting / 1000.0;    // easting in kilometers
            double UTMNorthing = northing / 1000.0;  // northing in kilometers

            CRLatLon CRLatLon = new CRLatLon();
            double flattening = 0.0033528106647474805; // WGS84, i.e., 1/298.257223563
            double equatorialRadius = 6378.1370;  // WGS84 is the default  km

            double e = flattening / (2.0 - flattening);
            // n is sqrt(f(2 - f)), which is used inside the latitude iteration; e above is f / (2
            // - f), from which the series coefficients are built.
            double n = Math.Sqrt(flattening * (2.0 - flattening));
            double e_2 = Math.Pow(e, 2);
            double e_3 = Math.Pow(e, 3);
            double e_4 = Math.Pow(e, 4);
            double e_6 = Math.Pow(e, 6);
            double A = (equatorialRadius / (1 + e)) * (1 + (e_2 / 4) + (e_4 / 64) + (e_6 / 256));
            double A1 = e / 2.0 - 2.0 * e_2 / 3.0 + 0 * e_3;
            double A2 = e_2 / 48.0 + e_3 / 15.0;
            double A3 = e_3 * 17.0 / 480.0;
            // Southern positions subtract the false northing, expressed in kilometers here to
            // match the converted northing.
            double northing0 = (northernHemisphere) ? 0 : 10000.0;    // Im pretty sure this is correct
            double UTMk0 = 0.9996;
            double easting0 = 500;
            double ksi = (UTMNorthing - northing0) / (UTMk0 * A);
            double eta = (UTMEasting - easting0) / (UTMk0 * A);
            double E = ksi - (A1 * Math.Sin(2 * ksi) * Math.Cosh(2 * eta)) - (A2 * Math.Sin(4 * ksi) * Math.Cosh(4 * eta)) - (A3 * Math.Sin(6 * ksi) * Math.Cosh(6 * eta));
            double w = eta - (A1 * Math.Cos(2 * ksi) * Math.Sinh(2 * eta)) - (A2 * Math.Cos(4 * ksi) * Math.Sinh(4 * eta)) - (A3 * Math.Cos(6 * ksi) * Math.Sinh(6 * eta));

            double chi = Math.Sin(E) / Math.Sqrt(Math.Pow(Math.Sinh(w), 2) + Math.Pow(Math.Cos(E), 2));

            double chi0 = chi;
            bool converged = false;
            double chi1 = 0.0;
            double chi2 = 0.0;

            // Repeats a correction of the tangent of latitude until the step drops below 1e-12;
            // the loop has no iteration limit.
            while (!converged)
            {
                double sigma = Math.Sinh(n * CRMath.aTanh(n * chi0 / Math.Sqrt(1 + Math.Pow(chi0, 2))));
                double tau = chi0 * Math.Sqrt(1 + Math.Pow(sigma, 2)) - sigma * Math.Sqrt(1 + Math.Pow(chi0, 2));

                chi1 = (chi - tau) / Math.Sqrt(1 + Math.Pow(tau, 2)) * (1 + ((1 - n * 2) * chi0 * chi0)) / ((1 - n * n) * Math.Sqrt(1 + Math.Pow(chi0, 2)));
                chi2 = chi0 + chi1;

                if ((Math.Abs(chi1) < (1 * Math.Pow(10, -12))))
                {
                    converged = true;
                }

                chi0 = chi2;
            }

            double latitude = Math.Atan(chi0); // spherical latitude, radians
            double longitude = Math.Atan2(Math.Sinh(w), Math.Cos(E));
            // Zone 13 adds ((12 * 6) - 180 + 3) = -105 degrees, converted to radians.
            longitude += ((((utmZone - 1) * 6) - 180 + 3) * Math.PI / 180); // find the longitude of the central meridian

            CRLatLon.Lat = latitude * 180.0 / Math.PI;
            CRLatLon.Lon = longitude * 180.0 / Math.PI;

            return CRLatLon;
        }
    }
}

/*
 * Serializable latitude/longitude pair whose text form is blank for an unset position.
 */
using System;

namespace CropRecordsPCL.GIS
{
    [Serializable]
    public class CRLatLon
    {
        public CRLatLon()
        {

        }
        public CRLatLon(double lat, double lon)
        {
            this.Lat = lat;
            this.Lon = lon;
        }

        public double Lat { get; set; }
        public double Lon { get; set; }

        public override string ToString()
        {
            // NaN latitude or exactly (0, 0) counts as no position and prints empty. Otherwise
            // both values get six decimals, e.g. "45.500000 -93.250000", using the current
            // culture's decimal separator.
            if (Double.IsNaN(Lat) || (Lon == 0 && Lat == 0))
            {
                return string.Empty;
            }
            else
            {
                return string.Format("{0:0.000000} {1:0.000000}", this.Lat, this.Lon);
            }

        }
    }
}

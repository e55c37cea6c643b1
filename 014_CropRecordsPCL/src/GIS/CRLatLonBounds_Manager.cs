/*
 * Extension helpers that copy a bounds box and widen a copy of it by a percentage, leaving the
 * original unchanged.
 */
namespace CropRecordsPCL.GIS
{
    public static class CRLatLonBounds_Manager
    {
        public static CRLatLonBounds Clone(this CRLatLonBounds bounds)
        {
            var ret = new CRLatLonBounds
            {
                MaxLat = bounds.MaxLat,
                MinLat = bounds.MinLat,
                MaxLon = bounds.MaxLon,
                MinLon = bounds.MinLon
            };
            return ret;
        }

        /// <summary>
        /// Each side moves out by paddingPct percent of the span, so latitudes 40 to 41 with 10
        /// become 39.9 to 41.1. A zero span, as from a single point, gets a fixed 0.0002 degrees
        /// per side instead.
        /// </summary>
        public static CRLatLonBounds AddPadding(this CRLatLonBounds bounds, double paddingPct)
        {
            var ret = bounds.Clone();
            var deg = .0002; //roughly 22m/72ft
            var latDiff = bounds.MaxLat - bounds.MinLat;
            var lonDiff = bounds.MaxLon - bounds.MinLon;
            if (latDiff == 0)
            {
                ret.MaxLat += deg;
                ret.MinLat -= deg;
            }
            else
            {
                ret.MaxLat += (latDiff * paddingPct) / 100;
                ret.MinLat -= (latDiff * paddingPct) / 100;
            }

            if (lonDiff == 0)
            {
                ret.MaxLon += deg; ;
                ret.MinLon -= deg;
            }
            else
            {
                ret.MaxLon += (lonDiff * paddingPct) / 100;
                ret.MinLon -= (lonDiff * paddingPct) / 100;
            }
            return ret;
        }
    }
}

/*
 * Accumulates a latitude/longitude bounding box from points or other boxes and computes its
 * center. The extremes start inverted at double.MinValue and double.MaxValue, so the first point
 * sets all four. Both add methods return the same instance, so calls can be chained.
 */
namespace CropRecordsPCL.GIS
{
    public class CRLatLonBounds
    {
        /// <summary>
        /// Each coordinate is compared on its own, so one point can set both a min and a max; a
        /// single point (41, -93) makes MinLat = MaxLat = 41.
        /// </summary>
        public CRLatLonBounds AddPoint(CRLatLon latlon)
        {
            if (latlon.Lat > this.MaxLat)
            {
                this.MaxLat = latlon.Lat;
            }

            if (latlon.Lat < this.MinLat)
            {
                this.MinLat = latlon.Lat;
            }

            if (latlon.Lon > this.MaxLon)
            {
                this.MaxLon = latlon.Lon;
            }

            if (latlon.Lon < this.MinLon)
            {
                this.MinLon = latlon.Lon;
            }

            return this;
        }

        /// <summary>
        /// Merging an empty bounds changes nothing, because its sentinel extremes never beat the
        /// existing values.
        /// </summary>
        public CRLatLonBounds AddBounds(CRLatLonBounds bounds)
        {
            if (bounds.MaxLat > this.MaxLat)
            {
                this.MaxLat = bounds.MaxLat;
            }

            if (bounds.MinLat < this.MinLat)
            {
                this.MinLat = bounds.MinLat;
            }

            if (bounds.MaxLon > this.MaxLon)
            {
                this.MaxLon = bounds.MaxLon;
            }

            if (bounds.MinLon < this.MinLon)
            {
                this.MinLon = bounds.MinLon;
            }

            return this;
        }

        public double MaxLat { get; set; } = double.MinValue;
        public double MinLat { get; set; } = double.MaxValue;
        public double MaxLon { get; set; } = double.MinValue;
        public double MinLon { get; set; } = double.MaxValue;

        /// <summary>
        /// Empty, inverted, NaN or infinite bounds yield (0, 0), which CRLatLon.ToString prints as
        /// empty. Otherwise the result is the arithmetic midpoint; latitudes 40 to 42 give 41.
        /// </summary>
        public CRLatLon CenterPoint()
        {
            if (this.MaxLat == double.MinValue ||
                    this.MinLat == double.MaxValue ||
                    this.MaxLon == double.MinValue ||
                        this.MinLon == double.MaxValue ||
                this.MinLat > this.MaxLat ||
                this.MinLon > this.MaxLon ||
                double.IsNaN(this.MaxLat) ||
                double.IsNaN(this.MinLat) ||
                double.IsNaN(this.MaxLon) ||
                double.IsNaN(this.MinLon) ||
                double.IsInfinity(this.MaxLat) ||
                double.IsInfinity(this.MinLat) ||
                double.IsInfinity(this.MaxLon) ||
                double.IsInfinity(this.MinLon))
            {
                return new CRLatLon(0, 0);
            }
            else
            {
                double lat = this.MinLat + ((this.MaxLat - this.MinLat) / 2);
                double lon = this.MinLon + ((this.MaxLon - this.MinLon) / 2);

                return new CRLatLon(lat, lon);
            }
        }
    }
}

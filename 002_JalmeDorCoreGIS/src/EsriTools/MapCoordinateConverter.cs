using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.GIS;

namespace JalmeDor.Core.GIS.EsriTools
{
    /// <summary>
    /// Maps cell positions on a width by height grid to longitude/latitude by bilinear
    /// interpolation between four corner coordinates, so the map may be skewed or rotated.
    /// </summary>
    public class MapCoordinateConverter
    {
        private double topLeftLon;
        private double topLeftLat;

        private double topRightLon;
        private double topRightLat;

        private double bottomLeftLon;
        private double bottomLeftLat;

        private double bottomRightLon;
        private double bottomRightLat;

        /// <summary>
        /// Width and height must be non-zero; a zero gives infinite or NaN percentages.
        /// </summary>
        private int mapWidth;
        private int mapHeight;
        private bool _flipY = true;

        public MapCoordinateConverter(
            CRLatLon topLeftLatLon,
            CRLatLon topRightLatLon,
            CRLatLon bottomLeftLatLon,
            CRLatLon bottomRightLatLon,
            int width,
            int height, 
            bool flipY = true)
        {
            topLeftLon = topLeftLatLon.Lon;
            topLeftLat = topLeftLatLon.Lat;
            topRightLon = topRightLatLon.Lon;
            topRightLat = topRightLatLon.Lat;
            bottomLeftLon = bottomLeftLatLon.Lon;
            bottomLeftLat = bottomLeftLatLon.Lat;
            bottomRightLon = bottomRightLatLon.Lon;
            bottomRightLat = bottomRightLatLon.Lat;
            mapWidth = width;
            mapHeight = height;
            _flipY = flipY;
        }
        /// <summary>
        /// Converts a spot in cell locations to a wgs84
        /// </summary>
        /// <param name="cellLocation">A location on a map, measured as cell from 0,0 at upper left</param>
        /// <returns>The estimated point on an earth map (X=longitude, Y=latitude) in WGS84</returns>
        public SRVectorD3 ConvertCellLocationToWGS84(SRVectorD3 cellLocation)
        {
            // Calculate the x-coordinate percentage (0 to 1) across the width of the map
            double xPercentage = cellLocation.X / mapWidth;
            // Calculate the y-coordinate percentage (0 to 1)
            double yPercentage;
            // With flipY, Y = 0 gives yPercentage 1 and so lands on the bottom edge; e.g. height
            // 100, Y = 25 gives 0.75.
            if (_flipY)
            {
                // The Y axis is inverted before interpolating between the top and bottom edges.
                yPercentage = (mapHeight - cellLocation.Y) / mapHeight;
            }
            else
            {
                // This interpretation maps Y directly.
                yPercentage = cellLocation.Y / mapHeight;
            }
            // Interpolate the top-left and top-right longitudes to find the longitude for this x-position
            double topLongitude = Lerp(topLeftLon, topRightLon, xPercentage);
            // Interpolate the bottom-left and bottom-right longitudes to find the longitude for this x-position
            double bottomLongitude = Lerp(bottomLeftLon, bottomRightLon, xPercentage);
            // Interpolate between the top and bottom longitudes to find the final longitude
            double longitude = Lerp(topLongitude, bottomLongitude, yPercentage);
            // Interpolate the top-left and bottom-left latitudes to find the latitude for this y-position
            double leftLatitude = Lerp(topLeftLat, bottomLeftLat, yPercentage);
            // Interpolate the top-right and bottom-right latitudes to find the latitude for this y-position
            double rightLatitude = Lerp(topRightLat, bottomRightLat, yPercentage);
            // Interpolate between the left and right latitudes to find the final latitude
            double latitude = Lerp(leftLatitude, rightLatitude, xPercentage);
            // Return the calculated longitude and latitude in a vector
            return new SRVectorD3(longitude, latitude, 0d);
        }
        /// <summary>
        /// Performs linear interpolation between two values based on a percentage.
        /// </summary>
        /// <param name="start">The start value.</param>
        /// <param name="end">The end value.</param>
        /// <param name="percentage">The percentage (0.0 to 1.0) for interpolation.</param>
        /// <returns>The interpolated value.</returns>
        private double Lerp(double start, double end, double percentage)
        {
            // Percentages outside 0 to 1 extrapolate beyond the corners rather than clamping; e.g.
            // start 10, end 20, percentage 0.5 gives 15.
            return start + (end - start) * percentage;
        }
    }
}

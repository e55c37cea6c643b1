/*
 * Maps a real-world position to texture coordinates inside a rectangle by linear interpolation
 * between its west/east and south/north edges. It can first convert the position between UTM and
 * latitude/longitude. The first overload converts and then delegates to the Y-flipped form, while
 * the last overload returns an unflipped V.
 */
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.TD {
    public static class GeometryHelperGeneric {
        /// <summary>
        /// When the position and the rectangle use different systems, the position is converted
        /// into the rectangle's system with the given zone. UTM input yields latitude/longitude,
        /// and latitude/longitude input yields easting/northing. The result is always V-flipped.
        /// </summary>
        public static SRVector2 GetUVAtRealWorldPosition(double coordinateLongitudeX, double coordinateLontitudeZ, bool isCoordinateUTM, double rectangleNorth, double rectangleSouth, double rectangleWest, double rectangleEast, bool isRectangleUTM, int utmZone, bool isNorthernHemisphere) {
            double yValue;
            double xValue;
            if (isCoordinateUTM == isRectangleUTM) { // if not, skip conversion
                yValue = coordinateLontitudeZ;
                xValue = coordinateLongitudeX;
            } else {
                var converter = new LatLngUTMConverter();
                if (isCoordinateUTM) {
                    var converted = converter.convertUtmToLatLng(coordinateLongitudeX, coordinateLontitudeZ, utmZone, isNorthernHemisphere);
                    yValue = converted.Lat;
                    xValue = converted.Lon;
                } else {
                    var converted = converter.convertLatLngToUtm(coordinateLontitudeZ, coordinateLongitudeX, utmZone);
                    yValue = converted.Northing;
                    xValue = converted.Easting;
                }
            }
            return GetUVAtRealWorldPositionYFlipped(xValue, yValue, rectangleNorth, rectangleSouth, rectangleWest, rectangleEast);
        }

        /// <summary>
        /// U is the fraction of the way from west to east, and V is one minus the fraction from
        /// south to north. Example: west 0, east 10, south 0, north 10 and point (2.5, 2.5) give
        /// (0.25, 0.75). Points outside the rectangle give values outside 0..1.
        /// </summary>
        public static SRVector2 GetUVAtRealWorldPositionYFlipped(double coordinateLongitudeX, double coordinateLatitudeZ, double rectangleNorth, double rectangleSouth, double rectangleWest, double rectangleEast) {
            double ySize = rectangleNorth - rectangleSouth;
            double xSize = rectangleEast - rectangleWest;
            return new SRVector2 {
                X = (float)((coordinateLongitudeX - rectangleWest) / xSize),
                Y = 1 - (float)((coordinateLatitudeZ - rectangleSouth) / ySize)
            };
        }

        /// <summary>
        /// Same interpolation without the flip, so the same example gives (0.25, 0.25).
        /// </summary>
        public static SRVector2 GetUVAtRealWorldPosition(double coordinateEasting, double coordinateNorthing, double rectangleNorth, double rectangleSouth, double rectangleWest, double rectangleEast) {
            double ySize = rectangleNorth - rectangleSouth;
            double xSize = rectangleEast - rectangleWest;
            
            return new SRVector2 {
                    X = (float) ((coordinateEasting - rectangleWest) / xSize),
                    Y = (float) ((coordinateNorthing - rectangleSouth) / ySize)
                };
        }
    }
}

/*
 * Moves a point sideways from its direction of travel by a signed distance in feet and returns
 * only the new latitude and longitude, with all other LorbebexFieldPoint fields left at their
 * defaults.
 */
using CoordinateSharp;
using CropRecordsPCL.Helper;
using CropRecordsPCL.LorbeBex;
using static System.Math;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.BoundaryGenerator
{
    public class LorbebexFieldPointTranslator
    {
        public static LorbebexFieldPoint TranslatePoint(double lat,
          double lon,
          double borderOffset__feet,
          double trackingAngle__degrees)
        {
            var coordinate = new Coordinate(lat, lon);

            var newAngle = double.NaN;
            double normalizedBorderOffset__feet = borderOffset__feet;
            // A NaN offset becomes zero, so the point is moved no distance.
            if (double.IsNaN(normalizedBorderOffset__feet))
            {
                normalizedBorderOffset__feet = 0d;
            }

            // Negative offsets turn 90 degrees one way and zero or positive offsets turn the other
            // way, and the distance uses the absolute value. Example: a tracking angle of 30 with
            // an offset of -10 ft gives -60, which wraps to 300, then a move of 3.048 m with
            // bearing 360 - 300 = 60.
            if (normalizedBorderOffset__feet < 0)
            {
                newAngle = trackingAngle__degrees - 90;
            }
            else
            {
                newAngle = trackingAngle__degrees + 90;
            }

            // Only one wrap is applied, so the result is in [0, 360) for tracking angles from -270
            // up to but not including 630.
            if (newAngle < 0 ||
                newAngle >= 360)
            {
                if (newAngle < 0)
                {
                    newAngle = 360 + newAngle;
                }
                else
                if (newAngle >= 360)
                {
                    newAngle = newAngle - 360;
                }
            }

            coordinate.Move(UnitConversion.ConvertUnits(Abs(normalizedBorderOffset__feet), "ft", "m"),
              360 - newAngle, CoordinateSharp.Shape.Ellipsoid);

            var returnR = new LorbebexFieldPoint
            {
                lat = coordinate.Latitude.DecimalDegree,
                lon = coordinate.Longitude.DecimalDegree
            };

            return returnR;
        }
    }
}

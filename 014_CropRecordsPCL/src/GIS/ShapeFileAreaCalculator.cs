using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// Cartesian coords is calculated based on spherical intergration method.
    /// 
    /// The idea to calculate the surface area is to chop the whole area into
    /// (any-sided polygons with curved boundaries(lat looks linear and long looks curved based on the geodesic model we use)) and partition each
    /// polygons into triangles.
    /// 
    /// If points of the triangle (lat, long) are:
    /// P(lat1, long1)
    /// Q(lat2, long2)
    /// R(lat3, long3)
    /// 
    /// Define:
    /// /PQ = latitude of Q - latitude of P
    /// newPQ = longitude of Q - longitude of P
    /// /PR = latitude of R - latitude of P
    /// newPR = longitude of R - longitude of P
    /// R = radius of earth
    /// 
    /// Then the surface area of the triangle is:
    /// 
    /// |Area| = (R^2/2)*|[(newPQ)(sin/PR) - (newPR)(sin/PQ)]|
    /// 
    /// The formula can be proved via Stoke's Theorem.
    /// 
    /// **The implicit understanding of the formula is to evaluate 
    /// the area spanned by PRQO.
    /// 
    /// O = Origin (Geographic coordinate 0 degree, 0 degree)
    /// </summary>
    public class ShapeFileAreaCalculator
    {
        /// <summary>
        /// Returns the summed acreage of every part of the single polygon record, each part signed
        /// by its planar winding, so opposite-wound parts subtract from the total.
        /// </summary>
        public static double CalcGPSAcres(ShapeFile shapeFile)
        {
            // Only a shape file with exactly one record is accepted; zero or several records
            // throw.
            if (shapeFile.Records.Count == 1)
            {
                PolygonRecord PR = shapeFile.Records[0] as PolygonRecord;
                double runningtotal = 0;
                for (int partIndex = 0; partIndex < PR.Parts.Count; partIndex++)
                {
                    PolygonPart ppart = PR.Parts[partIndex];
                    double retVal = CalcAreaOfPolygonGPSOrRadialBasis(ppart);
                    retVal = CropRecordsPCL.Helper.UnitConversion.ConvertUnits(retVal, "m^2", "acres");

                    // Only the sign of the planar shoelace area is used here, to pick whether this
                    // part adds or subtracts; its magnitude is ignored.
                    double multiplier= CalcAreaOfPolygonAssuming2DPlanarXYSurface(ppart);

                    // A zero planar area, such as a degenerate part, falls to the else branch and
                    // is counted as negative.
                    if (multiplier > 0)
                    {
                        multiplier = 1;
                    }
                    else
                    {
                        multiplier = -1;                        
                    }
                    retVal *= multiplier;

                    runningtotal = runningtotal + retVal;
                }
                return runningtotal;
            }
            else
            {
                throw new Exception("The shape file you supplied isn't right, it must be a single polygon. Probably what's happened is you have multiple polygons/rings. You need to merge them and then use that polygon. We have to have it this way to calculate the GPS area correctly.");
            }
        }
        private static double CalcAreaOfPolygonGPSOrRadialBasis(PolygonPart p)
        {
            List<double> lat = new List<double>();
            List<double> Long = new List<double>();
            for (int i = 0; i < p.NumPoints; i++)
            {
                lat.Add(p.Points.ElementAt(i).Y);
                Long.Add(p.Points.ElementAt(i).X);
            }
            // ===== Calculate area of triangles partitioned by origin.
            double terminalAngle = 0;
            double terminalAngle_Long = 0;

            double totalArea = 0;
            double startAngle = 0;
            double startAngleLong = 0;
            for (int i = 0; i < lat.Count; i++)
            {
                // Haversine-style colatitude of the vertex measured from the 0,0 origin, in
                // radians; every vertex is converted the same way so each edge forms a triangle
                // with the origin.
                double newAngle = 2 * Math.Atan2(Math.Sqrt(Math.Pow(Math.Sin(lat.ElementAt(i) * Math.PI / 180 / 2), 2) + Math.Cos(lat.ElementAt(i) * Math.PI / 180) * Math.Pow(Math.Sin(Long.ElementAt(i) * Math.PI / 180 / 2), 2)), Math.Sqrt(1 - Math.Pow(Math.Sin(lat.ElementAt(i) * Math.PI / 180 / 2), 2) - Math.Cos(lat.ElementAt(i) * Math.PI / 180) * Math.Pow(Math.Sin(Long.ElementAt(i) * Math.PI / 180 / 2), 2)));
                double newAngle_Long = 0;
                // At the poles the azimuth is undefined, so it is fixed at 0 for the north pole
                // and pi for the south pole.
                if (lat.ElementAt(i) >= 90)
                {
                    newAngle_Long = 0;
                }
                else if
                    (lat.ElementAt(i) <= -90)
                {
                    newAngle_Long = Math.PI;
                }
                else
                {
                    newAngle_Long = Math.Atan2(Math.Cos(lat.ElementAt(i) * Math.PI / 180) * Math.Sin(Long.ElementAt(i) * Math.PI / 180), Math.Sin(lat.ElementAt(i) * Math.PI / 180)) % (Math.PI * 2);
                }
                if (i == 0)
                {
                    startAngle = newAngle;
                    startAngleLong = newAngle_Long;
                }
                // Edges start at the second vertex; the closing edge back to the first vertex is
                // added after the loop.
                if (i > 0 && i < lat.Count)
                {
                    // The Ceiling term wraps the azimuth change into the range -pi to pi, so an
                    // edge crossing the wrap point adds its short way round rather than nearly a
                    // full turn.
                    totalArea += (1 - Math.Cos(terminalAngle + (newAngle - terminalAngle) / 2)) * Math.PI * (Math.Abs(newAngle_Long - terminalAngle_Long) / Math.PI - 2 * Math.Ceiling((Math.Abs(newAngle_Long - terminalAngle_Long) / Math.PI - 1) / 2)) * Math.Sign(newAngle_Long - terminalAngle_Long);
                }
                terminalAngle = newAngle;
                terminalAngle_Long = newAngle_Long;
            }
            // The closing edge uses the raw azimuth difference without the wrap applied inside the
            // loop.
            totalArea += (1 - Math.Cos(terminalAngle + (startAngle - terminalAngle) / 2)) * (startAngleLong - terminalAngle_Long);
            // The result is a fraction of the sphere times the Earth's surface area in square
            // metres; taking the smaller of the fraction and its complement picks the smaller side
            // of the ring whichever way it winds.
            return 5.1007200E+14 * Math.Min(Math.Abs(totalArea) / 4 / Math.PI, 1 - Math.Abs(totalArea) / 4 / Math.PI);
            //Area units is in square meters.
        }
        private static double CalcAreaOfPolygonAssuming2DPlanarXYSurface(PolygonPart p)
        {
            //===== Calculate area of triangles partitioned by origin.
            int n = p.NumPoints;
            // Shoelace term for the closing edge from the last point to the first; the loop adds
            // the rest, so a ring given with a repeated end point adds a zero term.
            double area = (p.Points[n - 1].X - p.Points[0].X) * (p.Points[n - 1].Y + p.Points[0].Y);
            //The formula to calculate an area of an arbitrary polygon using vertex points
            for (int i = 1; i < n; i++)
            {
                area = area + (p.Points[i].X - p.Points[i - 1].X) * (p.Points[i].Y + p.Points[i - 1].Y);
            }
            // For a unit square listed counter-clockwise this gives -1; the caller uses only the
            // sign.
            return area / 2;
        }
    }
}

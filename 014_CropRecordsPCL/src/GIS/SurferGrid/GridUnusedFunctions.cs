using System;
using System.Collections.Generic;
using TriangleNet.Geometry;
using TriangleNet.Meshing;
using CropRecordsPCL.Helper;
using TriangleNet.Topology;
using System.Reflection;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridUnusedFunctions
    {


        private TriangleNet.Mesh CalcDelaunayTriangleMesh(List<WorkingNorthingEastingLookupPoint> listOfNorthingEasting)
        {
            // Only points are given, with no segments, so the mesh covers their convex hull.
            IPolygon polygonNorthingEasting = new Polygon();

            var nodes = polygonNorthingEasting.Points;

            foreach (var p in listOfNorthingEasting)
            {
                var v = new Vertex();
                v.X = p.easting;
                v.Y = p.northing;
                nodes.Add(v);
            }

            var constraints = new ConstraintOptions();
            var quality = new QualityOptions();

            return (TriangleNet.Mesh)polygonNorthingEasting.Triangulate(constraints, quality);
        }


        /// <summary>
        /// This method takes a grid structure that has been previously computed elsewhere and "merges" the "Value" 
        /// back into the structure and updates the resulting "Value" in place.  Only the "Value" is updated. 
        /// The "Northing" and "Easting" remains intact.
        /// NOTE: Does not pay attention to units of the double grid array.  This needs to be double checked externally.
        /// </summary>
        /// <param name="sourceGrid">Grid that will be cloned and updated with new "Value".</param>
        /// <param name="xyValuesThisGrid">The double array with the new "Values"</param>
        public Grid CloneAndPutDoubleArrayBackIntoGrid(Grid sourceGrid, double[,] xyValuesThisGrid)
        {
            var gridToReturn = GridCloner.Clone(sourceGrid);

            int xCols = xyValuesThisGrid.GetLength(0);
            int yRows = xyValuesThisGrid.GetLength(1);

            // The array must have exactly the grid's column and row counts; any difference throws
            // instead of doing a partial merge.
            if (gridToReturn.XCols != xCols || gridToReturn.YRows != yRows)
            {
                throw new System.Exception(TimeStamped.StringMessage(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Error 762fX6t6M5Yh847ne4KF. Grids can't be merged together because they're different sizes."));
            }

            foreach (GridPoint p in gridToReturn.Points)
            {
                // Points take their value from their own XPos, YPos cell. Z and positions are not
                // changed.
                p.Value = xyValuesThisGrid[p.XPos, p.YPos];
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(gridToReturn);

            return gridToReturn;
        }

        /// <summary>
        /// This method is an attempt at a straight interpretation of the supplied smoothing algorithm.  
        /// This method only smooths an "x by x" area, but ignores points 
        /// ("does not average points") if the value of the centre point is zero.
        /// 
        /// 1. For each grid point "p" on the input grid,
        /// 2. 	If the value for "p" is not a null value,
        /// 3. 		Look at square centered on "p" with side dimensions xRadius by yRadius,
        /// 4. 		Average the non-null values over this square. Set the value of "p” to the average.
        /// </summary>
        public Grid CloneAndSmoothXByXAndExcludeZeroValues(Grid sourceGrid, bool enabled, double xRadius__m, double yRadius__m)
        {
            var outputGrid = GridCloner.Clone(sourceGrid);

            if (sourceGrid.GridTypeFull == false)
            {
                outputGrid = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(sourceGrid);
            }

            if (enabled)
            {
                // Convert grid into an easy-to-use array
                var tempGrid = GridToGridRasterConverter.MakeGridRaster(outputGrid);

                double xResolution = outputGrid.XResolution;
                double yResolution = outputGrid.YResolution;

                // Iterate over all points for which there is a data value stored
                foreach (GridPoint p in outputGrid.Points)
                {
                    // If the data value is a real data value
                    if (p.Value != outputGrid.NullValueFloat && p.Value != 0)
                    {
                        int x0 = p.XPos - (int)Math.Abs(Math.Round(xRadius__m / xResolution / 2.0 / 2.0));
                        int x1 = p.XPos + (int)Math.Abs(Math.Round(xRadius__m / xResolution / 2.0 / 2.0));
                        int y0 = p.YPos - (int)Math.Abs(Math.Round(yRadius__m / yResolution / 2.0 / 2.0));
                        int y1 = p.YPos + (int)Math.Abs(Math.Round(yRadius__m / yResolution / 2.0 / 2.0));

                        if (x0 < 0) { x0 = 0; };
                        if (y0 < 0) { y0 = 0; };
                        if (x1 > (outputGrid.XCols - 1)) { x1 = (outputGrid.XCols - 1); };
                        if (y1 > (outputGrid.YRows - 1)) { y1 = (outputGrid.YRows - 1); };

                        // Compute average over neighboring points
                        double total = 0.0;
                        double pointCount = 0.0;
                        for (int x = x0; x <= x1; x++)
                        {
                            for (int y = y0; y <= y1; y++)
                            {
                                if (tempGrid[x, y] != outputGrid.NullValueFloat)
                                {
                                    total += tempGrid[x, y];
                                    pointCount++;
                                }
                            }
                        }

                        // Assign the average back to the current point
                        p.Value = total / pointCount;
                    }  // End of if a nonnull value                   
                } // End of foreach
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(outputGrid);

            return outputGrid;
        }   // End of method


        /// <summary>
        /// This method is appropriate with the topographic modeling software, because they do not use, or store,
        /// z values in Grid structures.  Obviously, this algorithm is not at all a good algorithm to use in the 
        /// wider world. At time of writing, we are unable to get a good plane-based algorithm where any planar values
        /// were out of the range of values represented by the three points.
        /// SIGN CONVENTION: North: Positive y, East: Positive x.
        /// INPUTS: Three points that lie on a plane: A, B and C.  And an x, and y, coordinate, for this algorithm to make the
        /// calculation for.
        /// CALCULATION: Do for A, B and C: z = (-1 * (a * x + b * y + d)) / c
        /// OUTPUT: max-bound ([1,2,3].min(), z, [1,2,3].max())
        /// SOURCE: How to Construct the Cartesian Equation of a Plane Parallel to a Master Plane Knowing a Point,
        /// https://www.dummies.com/education/math/calculus/how-to-construct-the-cartesian-equation-of-a-plane-parallel-to-a-master-plane-knowing-a-point/
        /// </summary>
        public double GivenThreeXYZPointsDefiningAPlaneWhatIsZGivenXY(double Ax, double Ay, double Az, double Bx, double By, double Bz, double Cx, double Cy, double Cz, double xPosition, double yPosition)
        {
            // a, b and c are the components of the cross product of AB and AC, which is the
            // plane's normal vector.
            double a = (By - Ay) * (Cz - Az) - (Cy - Ay) * (Bz - Az);
            double b = (Bz - Az) * (Cx - Ax) - (Cz - Az) * (Bx - Ax);
            double c = (Bx - Ax) * (Cy - Ay) - (Cx - Ax) * (By - Ay);
            double d = (-1) * (a * Ax + b * Ay + c * Az);

            // Now to do for each point

            double z = (-1) * (a * xPosition + b * yPosition + d);
            // c is zero when the three points line up vertically in plan or are collinear, and the
            // division then gives infinity or NaN.
            z = z / c;

            var lo = Az;
            if (Bz < lo) lo = Bz;
            if (Cz < lo) lo = Cz;

            var hi = Az;
            if (Bz > hi) hi = Bz;
            if (Cz > hi) hi = Cz;

            // The result is clamped to the range of Az, Bz and Cz. Example: corner z of 1, 2 and 3
            // with a plane value of 4 gives 3.
            if (z < lo) return lo;
            if (z > hi) return hi;

            return z;
        }


    }   // End of class
}   // End of namespace

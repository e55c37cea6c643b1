using System;

namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// These are the shape types specified by the ESRI Shapefile specification.
    /// Double check the specification before changing any of these values!
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// Null shape, no associated shape type.
        /// </summary>
        Null = 0,
        /// <summary>
        /// The gaps in numbering are part of the specification; values such as 2 or 4 are not shape
        /// types there.
        /// </summary>
        Point = 1,
        PolyLine = 3,

        /// <summary>
        /// The polygon data type stores double values that are the X and Y coordinates of each vertex
        /// of a polygon or a multi-polygon shape.
        /// </summary>
        Polygon = 5,

        /// <summary>
        /// The multipoint data type stores links multiple points as 1 feature.
        /// </summary>
        MultiPoint = 8,

        /// <summary>
        /// Point consisting of X, Y, Z, and M doubles.
        /// </summary>
        PointZ = 11,

        /// <summary>
        /// Line of connected points comprised of at least 1 part; each point with X, Y, Z, and M doubles.
        /// </summary>
        PolyLineZ = 13,
        /// <summary>
        /// Multiple points consisting of X, Y, Z, and M doubles.
        /// </summary>
        MultiPointZ = 18,

        /// <summary>
        /// Point consisting of X, Y, and 1 measurement value as doubles.
        /// </summary>
        PointM = 21,

        /// <summary>
        /// Line of connected points comprised of at least 1 part; each point withX, Y and 1 measurement as doubles
        /// </summary>
        PolyLineM = 23,
        /// <summary>
        /// Like ShapeType.Polygon, except that the points include 1 measurement as a double.
        /// </summary>
        PolygonM = 25,
        /// <summary>
        /// Multiple points consisting of X, Y, and 1 measurement as doubles.
        /// </summary>
        MultiPointM = 28,
        /// <summary>
        /// The highest code defined here; readers that switch on these values see nothing above it.
        /// </summary>
        MultiPatch = 31
    }
}

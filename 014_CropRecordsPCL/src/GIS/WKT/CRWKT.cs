/*
 * Base type for parsed WKT geometries; it carries a geometry type and a bounding box and offers
 * intersection and containment tests.
 */
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using System;

namespace CropRecordsPCL.GIS.WKT
{
    public class CRWKT
    {
        public CRWKT_GeometryType GeometryType { get; set; }
        public CRWKT_BoundingBox BoundingBox { get; set; } = new CRWKT_BoundingBox();

        /// <summary>
        /// Picks the subclass by a case-insensitive prefix, and MULTIPOLYGON does not start with
        /// POLYGON, so each prefix reaches its own branch; any other type, or text with leading
        /// spaces, returns null.
        /// </summary>
        public static CRWKT GetWKT(string wkt)
        {
            CRWKT geom = null;
            if (wkt.StartsWith("POINT", StringComparison.OrdinalIgnoreCase))
            {
                return new CRWKT_Point(wkt);
            }
            else if (wkt.StartsWith("POLYGON", StringComparison.OrdinalIgnoreCase))
            {
                return new CRWKT_Polygon(wkt);
            }
            else if (wkt.StartsWith("MULTIPOLYGON", StringComparison.OrdinalIgnoreCase))
            {
                return new CRWKT_MultiPolygon(wkt);
            }
            return geom;
        }

        /// <summary>
        /// The base class returns false here and in ContainsPoint; only derived types can give
        /// another answer.
        /// </summary>
        public virtual bool Intersects(CRWKT otherWKT)
        {
            return false;
        }

        /// <summary>
        /// Compares only the two bounding boxes, so it can be true where the shapes themselves do
        /// not meet.
        /// </summary>
        public virtual bool BoundingBoxIntersects(CRWKT otherWKT)
        {
            return CRWKT_BoundingBox.Intersects(this.BoundingBox, otherWKT.BoundingBox);
        }

        public virtual bool ContainsPoint(double lat, double lon)
        {
            return false;
        }
    }
}

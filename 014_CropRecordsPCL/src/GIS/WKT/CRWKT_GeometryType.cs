/*
 * Lists geometry kinds from the Well-Known Text family, from points and polygons to curves,
 * surfaces and solids. Undefined comes first, so it is the value of any field of this type that
 * was never set.
 */
namespace CropRecordsPCL.GIS.WKT
{
    public enum CRWKT_GeometryType
    {
        Undefined,
        Geometry,
        Point,
        LineString,
        Polygon,
        MultiPoint,
        MultiLineString,
        MultiPolygon,
        GeometryCollection,
        CircularString,
        CompoundCurve,
        MultiCurve,
        MultiSurface,
        Curve,
        Surface,
        PolyhedralSurface,
        TIN,
        Triangle,
        Circle,
        GeodesicString,
        EllipticalCurve,
        NurbsCurve,
        Clothoid,
        SpiralCurve,
        CompoundSurface,
        BrepSolid,
        AffinePlacement
    }
}

/*
 * Names three point kinds: a rectangle, a single point and a unique test point.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public enum PointTypes
    {
        Rectangle,
        Point,
        UniqueTestPoint
    }
}

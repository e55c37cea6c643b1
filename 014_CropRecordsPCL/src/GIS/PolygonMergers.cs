/*
 * Removes every zone key outside 1 to 10 from the caller's own dictionary. It then unions all
 * remaining geometries of all zones into one geometry with a cascaded union.
 */
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;

namespace CropRecordsPCL.GIS;

public static class PolygonMergers
{
    public static NetTopologySuite.Geometries.Geometry MergePolygons(Dictionary<double, List<NetTopologySuite.Geometries.Geometry>> gridPaths)
    {
        var keysToRemove = gridPaths.Keys.Where(key => key > 10 || key < 1).ToList();
        foreach (var key in keysToRemove)
        {
            gridPaths.Remove(key);
        }
        return CascadedPolygonUnion.Union(gridPaths.Values.SelectMany(x => x).ToList());
    }
}

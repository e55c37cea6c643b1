/*
 * Reduces zone polygons to at most a requested count. It repeatedly takes the first entry of an
 * area-sorted list and unions it into the touching or intersecting neighbour that shares the
 * longest border. One overload works on zone-keyed Polygon lists and the other on ContourPolygon
 * objects, and both choose the neighbour through one generic helper that measures where the
 * boundaries intersect. Only neighbours with a zone value of 10 or less can absorb, and the loop
 * stops early once every remaining entry has been requeued without a merge.
 */
using NetTopologySuite.Geometries;

using static CropRecordsPCL.GIS.PolygonMergers;

namespace CropRecordsPCL.GIS;

public static class PolygonAbsorbers
{
    public static Dictionary<double, List<Geometry>> AbsorbPolygons(int maxNumberPolygons, Dictionary<double, List<Geometry>> zonePolygons)
    {
        // Flattens the dictionary into (zone, polygon) pairs so that all zones share one area
        // ordering; geometries that are not Polygon are not collected.
        List<(double zoneValue, Polygon polygon)> allPolygons = new();

        foreach (var kvp in zonePolygons)
        {
            double key = kvp.Key;
            foreach (var geometry in kvp.Value)
            {
                if (geometry is Polygon polygon)
                    allPolygons.Add((key, polygon));
            }
        }

        // When no reduction is needed, the caller's own dictionary instance is returned unchanged.
        if (allPolygons.Count <= maxNumberPolygons)
            return zonePolygons;

        var sortedBySmallest = allPolygons.OrderBy(p => p.polygon.Area).ToList();
        // Counts failed attempts in a row and resets on every merge; reaching the list size means
        // each remaining entry was tried once without merging.
        int requeuedInRow = 0;
        while (sortedBySmallest.Count > maxNumberPolygons)
        {
            // Merged results are appended at the end and the list is never re-sorted, so after
            // merges the front entry is the next one in the original area order rather than the
            // current smallest.
            var smallestEntry = sortedBySmallest.First();
            sortedBySmallest.Remove(smallestEntry);
            var smallPolygon = smallestEntry.polygon;
            // The zone limit applies only to the absorbing neighbour; the small polygon may have
            // any zone value.
            List<(double Key, Polygon Polygon)> neighbors = sortedBySmallest
                .Where(p => (p.polygon.Touches(smallPolygon) || p.polygon.Intersects(smallPolygon)) && p.zoneValue <= 10)
                .ToList();

            // A polygon without eligible neighbours goes to the back of the list; if no remaining
            // polygon has one, merging stops.
            if (neighbors.Count == 0)
            {
                // We must put it back to be processed later
                sortedBySmallest.Add(smallestEntry);
                // Example: with 5 entries and a limit of 3, five requeues in a row without a merge
                // end the loop with 5 entries left.
                if (++requeuedInRow >= sortedBySmallest.Count)
                    break;
                continue;
            }

            // Pick the neighbour sharing the longest border
            var neighbour = GetNeighbourByLongestSharedBorder(smallPolygon, neighbors);
            if (neighbour is not null)
            {
                var tuple = neighbour.Value;
                sortedBySmallest.Remove(tuple);
                // The merged shape keeps the neighbour's zone key, so the small polygon's zone
                // value drops out of the result.
                var mergedPolygon = tuple.Polygon.Union(smallPolygon);
                double zoneKey = tuple.Key;
                sortedBySmallest.Add(new(zoneKey, (Polygon)mergedPolygon));
                requeuedInRow = 0;
            }
            else
            {
                // A neighbour touching only at points gives zero shared border; the small polygon
                // is requeued, and merging stops once no polygon can be merged.
                sortedBySmallest.Add((smallestEntry.zoneValue, smallPolygon));
                if (++requeuedInRow >= sortedBySmallest.Count)
                    break;
            }
        }

        // Reconstruct the dictionary
        var finalDict = new Dictionary<double, List<Geometry>>();

        // Rebuilds the zone lists from the surviving entries; a zone with no remaining polygon
        // gets no key.
        foreach (var entry in sortedBySmallest)
        {
            double zone = entry.zoneValue;
            Polygon poly = entry.polygon;
            if (!finalDict.ContainsKey(zone))
                finalDict[zone] = new List<Geometry>();
            finalDict[zone].Add(poly);
        }

        return finalDict;
    }

    public static List<ContourPolygon> AbsorbPolygons(List<ContourPolygon> polygons, int maxPolygons)
    {
        // Runs the same loop as the dictionary overload, but there is no early return, so a list
        // already within the limit comes back as a new area-sorted list.
        var sortedBySmallest = polygons.OrderBy(x => x.Geometry.Area).ToList();
        int requeuedInRow = 0;
        while (sortedBySmallest.Count > maxPolygons)
        {
            var smallestPolygon = sortedBySmallest.First();
            sortedBySmallest.Remove(smallestPolygon);

            List<ContourPolygon> neighbours = sortedBySmallest
                .Where(x => (x.Geometry.Intersects(smallestPolygon.Geometry) ||
                             x.Geometry.Touches(smallestPolygon.Geometry)) && x.ZoneValue <= 10)
                .ToList();

            if (neighbours.Count == 0)
            {
                // Put it back to be processed later
                sortedBySmallest.Add(smallestPolygon);
                if (++requeuedInRow >= sortedBySmallest.Count)
                    break;
                continue;
            }

            var neighbourFound = GetNeighbourByLongestSharedBorder(smallestPolygon, neighbours);
            if (neighbourFound is not null)
            {
                sortedBySmallest.Remove(neighbourFound);
                NetTopologySuite.Geometries.Geometry mergedPolygon = neighbourFound.Geometry.Union(smallestPolygon.Geometry);
                // The merged object takes its zone value and file name from the absorbing
                // neighbour.
                ContourPolygon tempPolygon = new()
                {
                    ZoneValue = neighbourFound.ZoneValue,
                    Geometry = mergedPolygon,
                    FileName = neighbourFound.FileName
                };
                sortedBySmallest.Add(tempPolygon);
                requeuedInRow = 0;
            }
            else
            {
                sortedBySmallest.Add(smallestPolygon);
                if (++requeuedInRow >= sortedBySmallest.Count)
                    break;
            }
        }

        return sortedBySmallest;
    }

    private static (double Key, Polygon Polygon)? GetNeighbourByLongestSharedBorder(Polygon targetPolygon, List<(double Key, Polygon Polygon)> neighbors)
    {
        var merged = SelectPolygonWithLongesestBorder(
            targetPolygon,
            neighbors.Select(neighbor => neighbor.Polygon),
            (target, neighborPoly) => target.Boundary.Intersection(neighborPoly.Boundary)
        );
        if (merged == null)
            return null;

        // The helper returns one of the passed Polygon instances, so matching by reference
        // recovers its zone key.
        return (neighbors.First(n => ReferenceEquals(n.Polygon, merged)).Key, merged);
    }

    private static ContourPolygon GetNeighbourByLongestSharedBorder(ContourPolygon targetGeometry, List<ContourPolygon> neighbours)
    {
        return SelectPolygonWithLongesestBorder(
            targetGeometry,
            neighbours,
            (target, neighbour) => target.Geometry.Boundary.Intersection(neighbour.Geometry.Boundary)
        );
    }

    private static TNeighbour? SelectPolygonWithLongesestBorder<TTarget, TNeighbour>(TTarget targetGeometry, IEnumerable<TNeighbour> neighbours, Func<TTarget, TNeighbour, Geometry> getBoundary) where TNeighbour : class
    {
        // Compute shared borders for each neighbor
        List<(TNeighbour Neighbour, double BorderLength)> sharedBorders = new();
        foreach (var neighbour in neighbours)
        {
            // The shared border is where the two boundaries intersect: one line or several lines
            // give a length, and any other geometry type, such as a point contact, counts as zero.
            Geometry sharedBorder = getBoundary(targetGeometry, neighbour);

            if (sharedBorder is LineString sharedBorderLineString)
                sharedBorders.Add((neighbour, sharedBorderLineString.Length));
            else if (sharedBorder is MultiLineString sharedBorderLineStrings)
                sharedBorders.Add((neighbour, sharedBorderLineStrings.Length));
            else
                sharedBorders.Add((neighbour, 0));
        }
        // OrderByDescending is stable, so on equal lengths the earlier neighbour wins; with no
        // neighbours, FirstOrDefault yields a default tuple whose zero length returns null.
        var entry = sharedBorders.OrderByDescending(pair => pair.BorderLength).FirstOrDefault();
        if (entry.BorderLength != 0)
            return entry.Neighbour;

        return null;
    }
}

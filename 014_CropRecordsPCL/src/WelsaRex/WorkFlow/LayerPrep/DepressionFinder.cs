/*
 * Builds a depression-depth grid from an elevation grid. A cell where water would pond gets the
 * depth from the water surface down to the ground, and every other cell gets the null value.
 * Basins come from BasinFinder and from pockets of null cells enclosed by real elevations, which
 * DetectAndFillNullBasins fills in place with a surrounding elevation. CreateDepressionMap takes
 * basins from lowest to highest Elevation and grows each one over a working copy of the
 * elevations. It uses a priority-queue search that stops where water would spill over a rim, off
 * the grid or into a null cell, and raises the copy to that level so later basins meet filled
 * terrain.
 */
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Helper;
using System.Collections.Concurrent;
using System.Drawing;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep
{
    public class DepressionFinder
    {
		/// <summary>
		/// Returns a new grid shaped like the input. Each cell holds its depth below the spill
		/// level, zero at the spill level itself, and the null value outside depressions and over
		/// enclosed null pockets.
		/// </summary>
		public static GrdFile CreateDepressionMap(GrdFile elevationGrdFile)
        {
            var dem = elevationGrdFile.Map.GetMapValues();
            int width = elevationGrdFile.Map.Width;
            int height = elevationGrdFile.Map.Height;
            float nullValue = Utils.NullValueFloat();

            // The bag from BasinFinder also receives the null basins, so both kinds are ordered
            // and analysed together below.
            ConcurrentBag<Basin> basins = BasinFinder.DetectBasins(dem, width, height, nullValue);
            // This call writes into dem: enclosed null pockets take their basin's Elevation, so
            // the working copy and the depth subtraction below see those cells as real ground.
            var nullBasins = DetectAndFillNullBasins(dem, width, height, nullValue);
            foreach(var nullBasin in nullBasins)
            {
                basins.Add(nullBasin);
            }

            // Cells start as null and get a depth only when some depression contains them.
            var results = Enumerable.Repeat(nullValue, dem.Length).ToArray();
            // demCopy is raised to each spill level as depressions are filled, while dem keeps the
            // ground heights that the depths are measured from.
            var demCopy = (float[])dem.Clone();

            // Lowest basins go first so that, once a low depression is filled in demCopy, a higher
            // basin's search walks over the raised surface and its extent can take in the filled
            // area.
            foreach (var basin in basins.OrderBy(b => b.Elevation))
            {
                int x = basin.Origin.X;
                int y = basin.Origin.Y;

                if (demCopy[y * width + x] == nullValue)
                    continue; // Outlet already analyzed

                // Each call builds its own visited array, so a cell can be contained by several
                // depressions, and the result from the later basin overwrites the earlier one.
                var depression = AnalyzeDepressionExtent(demCopy, width, height, basin, nullValue);
                foreach (var p in depression.ContainedPoints)
                {
                    int index = p.Y * width + p.X;
                    demCopy[index] = depression.SpillElevation;
                    // Example: a spill level of 12.0 over ground at 10.5 gives a depth of 1.5.
                    results[index] = depression.SpillElevation - dem[p.Y * width + p.X];
                }
            }

            // Remove the null basins output, they are represented by a NullValue
            foreach (var basin in nullBasins)
            {
                // These cells were given real elevations by DetectAndFillNullBasins and may have
                // picked up a depth above, so they are reset here after all basins are analysed.
                foreach(var point in basin.Members)
                {
                    int x = point.X;
                    int y = point.Y;
                    results[y * width + x] = nullValue;
                }
            }

            // The output keeps the input grid's structure with results as its map.
            var depressionGrid = elevationGrdFile.CloneStructureAndReplaceMap(results);
			depressionGrid.DefaultSettingsAfterMapSet();

			return depressionGrid;   
      
        }

        #region Basin Determination

        /// <summary>
        /// Runs three steps in a fixed order. Null regions touching the grid edge are relabelled
        /// 30000, then every remaining null pocket is traced, reported and filled with an
        /// elevation, and finally the 30000 label is turned back into null. Both 30000 and the
        /// tracing marker 30001 must differ from every real elevation and from nullValue, or real
        /// cells would be taken for labels.
        /// </summary>
        public static List<Basin> DetectAndFillNullBasins(float[] elevationMap, int width, int height, float nullValue)
        {
            int maskValue = 30000;
            ApplyBoundaryMask(width, height, elevationMap, nullValue, maskValue);
            var nullBasins = FindAndFillNullBasins(width, height, elevationMap, nullValue, maskValue + 1, nullValue);
            
            ApplyBoundaryMask(width, height, elevationMap, maskValue, nullValue);
            return nullBasins;
        }

        /// <summary>
        /// Applies a boundary mask to the map.  This is done to prevent null basins from
        /// overlapping the grid boundary
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="map"></param>
        /// <param name="externalValue"></param>
        /// <param name="maskValue"></param>
        private static void ApplyBoundaryMask(int width, int height, float[] map,
                                               float externalValue, float maskValue)
        {
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Only edge cells seed a fill, but the 8-connected fill follows the null
                    // region inward. Once a region is relabelled its other edge cells no longer
                    // match, so each region is filled once.
                    if (x == 0 || y == 0 || x == width-1 || y == height-1 )
                    {
                        int index = (y * width) + x;
                        if (map[index] != externalValue)
                        {
                            continue;
                        }

                        FloodFill(x, y, width, height, map, maskValue);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the null basins and replaces their nulls with a guaranteed unique flood fill value
        /// noting that this function is meant to be called after the boundary mask has been applied.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="map"></param>
        /// <param name="nullBasinValue"></param>
        /// <param name="guaranteedUniqueMaskValue"></param>
        /// <param name="nullValue"></param>
        /// <returns></returns>
        private static List<Basin> FindAndFillNullBasins(int width, int height, float[] map, float nullBasinValue,
                                                         float guaranteedUniqueMaskValue, float nullValue)
        {
            var basins = new List<Basin>();
            
            List<Point> visited = new List<Point>();

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int index = (y * width) + x;
                    // After masking, any null cell still found lies in a pocket surrounded by real
                    // values.
                    if (map[index] != nullBasinValue)
                    {
                        continue;
                    }

                    visited.Add(new Point(x, y));
                    var basin = TraceNullBasinBoundary(x, y, width, height, map, guaranteedUniqueMaskValue, nullValue);
                    basins.Add(basin);
                    // Replacing the temporary marker with the basin's Elevation frees the marker
                    // for the next pocket and stops the scan from finding these cells again.
                    FloodFill(x, y, width, height, map, basin.Elevation);

                }
            }

            return basins;
        }

        /// <summary>
        /// 8-connected stack fill from (x, y) that sets every cell equal to the start value to
        /// newValue and returns those cells as Members. It collects as Edges each outside cell that
        /// is neither nullValue nor newValue, and keeps minValue as the lowest value seen outside
        /// the region. An edge cell next to several members is added once per visit, so Edges can
        /// hold duplicates.
        /// </summary>
        private static Basin TraceNullBasinBoundary(int x, int y, int width, int height, float[] map, float newValue, float nullValue)
        {
            float minValue = float.MaxValue;
            List<Point> members = new List<Point>();
            List<Point> edges = new List<Point>();

            int index = (y * width) + x;
            float nullBasinValue = map[index];
            var stack = new Stack<(int, int)>();
            stack.Push((x, y));
            
            while (stack.Count > 0)
            {
                var (cx, cy) = stack.Pop();

                if (cx < 0 || cx >= width || cy < 0 || cy >= height)
                    continue;
                

                index = (cy * width) + cx;
                // Parsed as (map[index] == nullBasinValue) == false, so any value other than the
                // start value ends the walk here.
                if (map[index] == nullBasinValue == false)
                {
                    minValue = Math.Min(minValue, map[index]);
                    if (map[index] != nullValue && map[index] != newValue)
                    {
                        edges.Add( new Point(cx, cy));    
                    }
                    continue;
                 }
                // Writing newValue before pushing neighbours is what stops revisits, so newValue
                // must differ from the start value.
                map[index] = newValue;
                members.Add(new Point(cx, cy));
               
                foreach (var (dx, dy) in Neighbors8)
                    stack.Push((cx + dx, cy + dy));
            }

            return new Basin(minValue, new Point(x, y), members, edges);
        }

        /// <summary>
        /// Flood fill algorithm to fill a null basin with a unique value.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="map"></param>
        /// <param name="newValue"></param>
        /// <returns> the minimum enclosing value of the null basin boundry</returns>
        private static float FloodFill(int x, int y, int width, int height, float[] map, float newValue )
        {
            float minValue = float.MaxValue;

            int index = (y * width) + x;
            float nullBasinValue = map[index];
            var stack = new Stack<(int, int)>();

            stack.Push((x, y));

            // Fill the null basin with the new value
            while (stack.Count > 0)
            {
                var (cx, cy) = stack.Pop();

                if (cx < 0 || cx >= width || cy < 0 || cy >= height)
                    continue;

                index = (cy * width) + cx;
                if (map[index] == nullBasinValue == false)
                {
                    minValue = Math.Min(minValue, map[index]);
                    continue;
                }
                map[index] = newValue;
               
                foreach (var (dx, dy) in Neighbors8)
                    stack.Push((cx + dx, cy + dy));
            }

            return minValue;
        }

        /// <summary>
        /// Diagonals are included, so regions that touch only at a corner are treated as one.
        /// </summary>
        private static readonly (int dx, int dy)[] Neighbors8 =
{
            (-1, 0), (-1, 1), (0, 1), (1, 1),
            (1, 0),  (1, -1), (0, -1), (-1, -1)
        };

        /// <summary>
        /// Grows a basin outward from its members and edges, always taking the lowest cell on the
        /// shoreline. Returns the cells that hold water, with the highest of their elevations as
        /// the water level.
        /// </summary>
        private static (List<Point> ContainedPoints, float SpillElevation)
                    AnalyzeDepressionExtent(float[] dem, int width, int height,
                                            Basin basin, float nullValue)
        {
            (int startX, int startY) = (basin.Origin.X, basin.Origin.Y);

            if(dem[startY * width + startX] == nullValue)
                // caller is expecting a tuple, return an empty list and NaN
                return (new List<Point>(), float.NaN);

            // A fresh visited array per call, so cells analysed for earlier basins do not block
            // this search.
            var visited = new bool[width * height];
            
            // PriorityQueue dequeues the smallest priority first, so the search always advances
            // over the lowest cell not yet reached. A cell can be queued more than once, and the
            // visited check drops the repeats.
            var pq = new PriorityQueue<Point, float>();
            foreach(var edge in basin.Edges)
            {
                pq.Enqueue(new Point(edge.X, edge.Y), dem[edge.Y * width + edge.X]);
            }
            var innerPoints = new List<Point>();
            foreach(var member in basin.Members)
            {
                // mark as visited so that we dont walk into it
                visited[member.Y * width + member.X] = true;
                innerPoints.Add(member);
            }
            
            

            // currentSpillValue is the water level reached so far and spillElevation the lowest
            // rim found, MaxValue until then. boundaryCrossed stays true until the search reaches
            // the grid edge or a null cell.
            float currentSpillValue = basin.Elevation;
            float spillElevation = float.MaxValue;
            bool boundaryCrossed = true;

            while (pq.TryDequeue(out var pt, out var elev))
            {
                int x = pt.X;
                int y = pt.Y;

                int id = y * width + x;
                if (visited[id])
                    continue;

                visited[id] = true;

                if(elev >= spillElevation)
                    continue;

                // Dropping below the level already reached means the water has passed a rim.
                // Example: with the basin at 10 and cells taken at 11 and 12, a next lowest cell
                // at 11.5 sets spillElevation to 12, and anything at 12 or above is skipped from
                // then on.
                if (elev < currentSpillValue)
                {
                    spillElevation = currentSpillValue;
                    continue;
                }

                currentSpillValue = elev;
                
                innerPoints.Add(new Point(x, y));

                foreach (var (dx, dy) in Neighbors8)
                {
                    int nx = x + dx, ny = y + dy;

                    // Reaching outside the grid or a null cell means water drains away at the
                    // current level, which caps spillElevation; the loop stops after this cell.
                    bool boundary = nx < 0 || ny < 0 || nx >= width || ny >= height;
                    if (boundary)
                    {
                        spillElevation = Math.Min(spillElevation, currentSpillValue);
                        boundaryCrossed = false;
                        continue;
                    }
                    int nid = ny * width + nx;
                    if (visited[nid])
                    {
                        continue;
                    }

                    float possibleSpillElevation = dem[nid];
                    if (possibleSpillElevation == nullValue)
                    {
                        spillElevation = Math.Min(spillElevation, currentSpillValue);
                        boundaryCrossed = false;
                        continue;
                    }

                    pq.Enqueue(new Point(nx, ny), possibleSpillElevation);
                }

                if (boundaryCrossed == false)
                    break;
            }

            // remove points that are above the spill elevation
            var containedPoints = new List<Point>();
            // currentSpillValue is reused as the highest elevation among the kept cells.
            currentSpillValue = float.MinValue;
            foreach(var innerPoint  in innerPoints)
            {
                float ptElevation = dem[innerPoint.Y * width + innerPoint.X];
                // If no rim was found, spillElevation is still MaxValue and every inner point is
                // kept.
                if (ptElevation <= spillElevation)
                {
                    if (ptElevation > currentSpillValue)
                    {
                        currentSpillValue = ptElevation;
                    }
                    containedPoints.Add(innerPoint);
                }
            }

            // The returned level is the highest kept elevation, which can be below spillElevation.
            // With no kept points it is float.MinValue and the list is empty.
            return (containedPoints, currentSpillValue);
        }
        #endregion
      
    }
}

/*
 * Builds a concave outline around a set of 2D points. Hulls.LoadPoints runs a Graham scan (lowest
 * point, sort by angle, keep left turns) to get the convex hull edges, and leaves every other
 * point in unused_nodes. CalcConcaveHull then takes edges longest first and asks
 * HullFunctions.SetConcave to replace each edge with two edges through a nearby unused point that
 * passes angle, crossing and neighbour tests. The edge lists and unused points are static, so
 * every Hulls instance shares them, and LoadPoints must run before CalcConcaveHull. Points are
 * removed from unused_nodes by id, so ids need to be distinct.
 */
namespace CropRecordsPCL.GIS;

public class HullFunctions
{
    /// <summary>
    /// Set and cleared by EnableDebug and DisableDebug; CalcConcaveHull switches it on when it
    /// meets one particular edge.
    /// </summary>
    public static bool debugMessages;
    /*
     * Algorithm to find a Concave Hull
     * by using lineIntersections and a search to the nearest adjacent nodes of the lines
     */
    public static void EnableDebug()
    {
        debugMessages = true;
    }
    public static void DisableDebug()
    {
        debugMessages = false;
    }

    /// <summary>
    /// Tests whether lineA, treated as vertical at its first node's x, crosses lineB inside both
    /// segments. Every bound is strict, so touching at an endpoint returns false, and so does a
    /// vertical lineB, whose x range is empty. Example: A from (1,0) to (1,4) and B from (0,0) to
    /// (2,2): x=1 lies between 0 and 2, B's y there is 1, and 1 lies between 0 and 4, so the result
    /// is true.
    /// </summary>
    public static bool VerticalIntersection(HullLine lineA, HullLine lineB)
    {
        //Outside of lineB bounding box the line sort doesn't make sense
        if ((lineB.nodes[0].x > lineA.nodes[0].x && lineA.nodes[0].x > lineB.nodes[1].x) ||
            (lineB.nodes[1].x > lineA.nodes[0].x && lineA.nodes[0].x > lineB.nodes[0].x))
        {
            //Linear relation between y and x to get intersection. f(x) = a * x + b
            double ya = (lineB.nodes[1].y - lineB.nodes[0].y) * (lineA.nodes[0].x - lineB.nodes[0].x) /
                    (lineB.nodes[1].x - lineB.nodes[0].x) +
                    lineB.nodes[0].y;
            // ya is lineB's y at lineA's x; the crossing lies on lineA only if ya is strictly
            // between lineA's two y values, in either order.
            return (lineA.nodes[0].y > ya && ya > lineA.nodes[1].y ||
                    lineA.nodes[1].y > ya && ya > lineA.nodes[0].y);
        }
        else
            return false;
    }

    /// <summary>
    /// Reports whether two segments cross at a point strictly inside both x ranges, by intersecting
    /// the infinite lines y = slope*x + b and checking the crossing's x. Shared endpoints do not
    /// count, so SetConcave can test new edges that meet hull edges at a common node. Example: A
    /// (0,0)-(2,2) and B (0,2)-(2,0) have slopes 1 and -1 and A's intercept is 0, so the crossing x
    /// is (2 - 0)/(1 - (-1)) = 1, inside the common range (0,2), and the result is true.
    /// </summary>
    public static bool Intersection(HullLine lineA, HullLine lineB)
    {
        //If lineA lay completly on the right of lineB no intersection can happen
        if (Math.Max(lineA.nodes[0].x, lineA.nodes[1].x) < Math.Min(lineB.nodes[0].x, lineB.nodes[1].x))
        {
            // Only the case of A lying wholly left of B exits here; A lying wholly right of B is
            // caught by the range test at the end, where maxOfMin then exceeds minOfMax.
            return false;
        }
        //get a and b of f(x) = a * x + b
        double diff = lineA.nodes[0].x - lineA.nodes[1].x;
        double slopeA;
        if (diff != 0)
        {
            slopeA = (lineA.nodes[0].y - lineA.nodes[1].y) / diff;
        }
        else
        {
            // 9999999 marks a vertical segment, which has no finite slope; the checks below
            // compare against this exact value.
            slopeA = 9999999;
        }
        diff = lineB.nodes[0].x - lineB.nodes[1].x;
        double slopeB;
        if (diff != 0)
        {
            slopeB = (lineB.nodes[0].y - lineB.nodes[1].y) / diff;
        }
        else
        {
            slopeB = 9999999;
        }
        //parallel lines don't intersect
        if (slopeA == slopeB)
        {
            // Equal slopes, including two vertical segments, count as no crossing even when the
            // segments overlap.
            return false;
        }
        //Vertical Lines cause calculation errors
        //Find point where lines would intersect if both lines were not of finite length
        if (slopeA == 9999999)
        {
            // A vertical segment is handled by evaluating the other segment at its x, instead of
            // computing with the marker slope.
            return VerticalIntersection(lineA, lineB);
        }
        if (slopeB == 9999999)
        {
            return VerticalIntersection(lineB, lineA);
        }
        //Linear Equations to find intersection
        //f(x) = a * x + b
        double intersectionB = lineA.nodes[0].y - slopeA * lineA.nodes[0].x;
        // The x where the infinite lines meet is (bB - bA)/(slopeA - slopeB); converting it to
        // decimal keeps at most 15 significant digits of the double.
        decimal intersectionX = Convert.ToDecimal((lineB.nodes[0].y - slopeB * lineB.nodes[0].x - intersectionB) / (slopeA - slopeB));
        //Check if point lays on both lines
        //rounding necessary to prevent mistakes caused by floating point precision
        decimal maxOfMin = Convert.ToDecimal(Math.Max(Math.Min(lineA.nodes[0].x, lineA.nodes[1].x), Math.Min(lineB.nodes[0].x, lineB.nodes[1].x)));
        decimal minOfMax = Convert.ToDecimal(Math.Min(Math.Max(lineA.nodes[0].x, lineA.nodes[1].x), Math.Max(lineB.nodes[0].x, lineB.nodes[1].x)));
        // Both comparisons are strict, so a crossing exactly at the end of either range is not an
        // intersection.
        if ((intersectionX > maxOfMin) && (intersectionX < minOfMax))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries to replace one hull edge with two edges through one of nearbyPoints, so the outline
    /// bends inward. It returns the edge itself when no point qualifies, otherwise the edges
    /// (candidate, first node) and (candidate, second node). concave_hull must hold the other hull
    /// edges but not line, because the crossing test and GetHullNearbyNodes scan it. A point is
    /// chosen when both of its end-angle cosines exceed concavity, their sum is at least the
    /// highest so far, its new edges cross no hull edge and it passes the neighbour test.
    /// </summary>
    public static List<HullLine> SetConcave(HullLine line, List<HullNode> nearbyPoints, List<HullLine> concave_hull, decimal concavity, bool isSquareGrid)
    {
        List<HullLine> lines = new List<HullLine>();

        decimal concavityA, concavityB;
        // -2 is below any sum of two cosines, so the first point that passes the angle test is
        // always looked at.
        decimal highestConcavity = new decimal(-2);
        int index = 0;

        HullNode candidatePoint = null;
        bool candidateFound;

        while (index < nearbyPoints.Count)
        {
            candidateFound = false;
            //get concavity between added point, concave_hull[0] and concave_hull[1]
            concavityA = GetCos(nearbyPoints[index], line.nodes[0], line.nodes[1]);
            concavityB = GetCos(nearbyPoints[index], line.nodes[1], line.nodes[0]);
            if (concavityA + concavityB >= highestConcavity && concavityA > concavity && concavityB > concavity)
            {
                int i = 0;
                // Stops at the first hull edge that either new edge crosses.
                while (!candidateFound && i < concave_hull.Count)
                {
                    candidateFound = Intersection(concave_hull[i], new HullLine(nearbyPoints[index], line.nodes[0])) || Intersection(concave_hull[i], new HullLine(nearbyPoints[index], line.nodes[1]));
                    ++i;
                }

                if (!candidateFound)
                {
                    // nodes[0] is the far end of the other hull edge at line.nodes[0], and
                    // nodes[1] the far end of the other hull edge at line.nodes[1].
                    HullNode[] nodes = GetHullNearbyNodes(line, concave_hull);
                    decimal concavityTest1 = GetCos(nearbyPoints[index], nodes[0], line.nodes[0]);
                    decimal concavityTest2 = GetCos(nearbyPoints[index], nodes[1], line.nodes[1]);

                    // At each end, the angle between the point and the neighbouring edge must have
                    // a cosine of at most -concavity; with concavity 0 both angles must be at
                    // least 90 degrees.
                    if (concavityTest1 <= decimal.MinusOne * concavity && concavityTest2 <= decimal.MinusOne * concavity)
                    {
                        // On a square grid, a point that TangentToHull finds behind a nearer node
                        // on the same ray is skipped; otherwise it becomes the candidate.
                        if (!(TangentToHull(line, nearbyPoints[index], concavityA, concavityB, concave_hull) && isSquareGrid))
                        {
                            highestConcavity = concavityA + concavityB;
                            candidatePoint = nearbyPoints[index];
                        }
                    }
                    else
                    {
                        // A point that fails the neighbour test still raises the bar: later points
                        // need at least this sum, though no candidate is recorded.
                        highestConcavity = concavityA + concavityB;
                    }
                }
            }
            ++index;
        }
        if (candidatePoint == null)
        {
            lines.Add(line);
        }
        else
        {
            lines.Add(new HullLine(candidatePoint, line.nodes[0]));
            lines.Add(new HullLine(candidatePoint, line.nodes[1]));
        }
        return lines;
    }

    /// <summary>
    /// Reports whether another hull node lies on the same ray from an end of line_treated as node,
    /// because its cosine at that end equals cos1 or cos2 exactly, and is nearer by the summed
    /// squared distance to both ends. Endpoints of line_treated are skipped, and dejaVu makes each
    /// node id be tested once although each hull node appears in two edges.
    /// </summary>
    public static bool TangentToHull(HullLine line_treated, HullNode node, decimal cos1, decimal cos2, List<HullLine> concave_hull)
    {
        bool Tangent = false;
        decimal concaveTest2;

        List<int> dejaVu = new List<int>();
        // GetLength returns squared lengths, so this sum of squares serves only for comparison.
        double lengthCurrent = HullLine.GetLength(node, line_treated.nodes[0]) + HullLine.GetLength(node, line_treated.nodes[1]);
        int i = 0;
        int j = 0;
        while (!Tangent && i < concave_hull.Count)
        {
            HullLine line_test = concave_hull[i];
            while (!Tangent && j < 2)
            {
                HullNode node1 = line_test.nodes[j];
                if (!dejaVu.Contains(node1.id) && node1.id != line_treated.nodes[0].id && node1.id != line_treated.nodes[1].id)
                {


                    decimal concaveTest1 = GetCos(node1, line_treated.nodes[0], line_treated.nodes[1]);
                    concaveTest2 = GetCos(node1, line_treated.nodes[1], line_treated.nodes[0]);


                    // Exact decimal equality: a node matches only when its cosine agrees with the
                    // candidate's to the last digit.
                    if (concaveTest1 == cos1 || concaveTest2 == cos2)
                    {
                        Tangent = (HullLine.GetLength(node1, line_treated.nodes[0]) + HullLine.GetLength(node1, line_treated.nodes[1])) < lengthCurrent;
                    }
                }
                dejaVu.Add(node1.id);
                j++;
            }
            j = 0;
            i++;
        }
        return Tangent;
    }

    /// <summary>
    /// Law of cosines: the cosine of the angle at c between the rays c-a and c-b. Example: a=(1,0),
    /// b=(0,1), c=(0,0) give dist1=1, dist2=1, dist3=2, so (1+1-2)/2 = 0, a right angle. If a or b
    /// coincides with c, the division yields NaN and Convert.ToDecimal throws OverflowException.
    /// </summary>
    public static decimal GetCos(HullNode a, HullNode b, HullNode c)
    {
        double dist2 = Math.Pow((a.x - c.x), 2) + Math.Pow((a.y - c.y), 2);
        double dist1 = Math.Pow((b.x - c.x), 2) + Math.Pow((b.y - c.y), 2);
        double dist3 = Math.Pow((a.x - b.x), 2) + Math.Pow((a.y - b.y), 2);
        return Convert.ToDecimal((dist1 + dist2 - dist3) / (2 * Math.Sqrt(dist1 * dist2)));
    }

    /// <summary>
    /// Grid cells spanned by the segment's bounding box at cell size scaleFactor, as [minX, minY,
    /// maxX, maxY]. Example: (5,12) and (17,3) with scaleFactor 10 give [0,0,1,1]. Floor keeps
    /// negative coordinates in the lower cell.
    /// </summary>
    public static int[] GetBoundary(HullLine line, int scaleFactor)
    {
        int[] t = new int[4];
        HullNode node1 = line.nodes[0];
        HullNode node2 = line.nodes[1];
        int minX = (int)Math.Floor(Math.Min(node1.x, node2.x) / scaleFactor);
        int minY = (int)Math.Floor(Math.Min(node1.y, node2.y) / scaleFactor);
        int maxX = (int)Math.Floor(Math.Max(node1.x, node2.x) / scaleFactor);
        int maxY = (int)Math.Floor(Math.Max(node1.y, node2.y) / scaleFactor);
        t[0] = minX;
        t[1] = minY;
        t[2] = maxX;
        t[3] = maxY;
        return t;
    }

    /// <summary>
    /// Collects points whose grid cell falls in the segment's cell range, leaving out points at
    /// either end's coordinates. If none are found, the cell size grows by 4/3 in integer
    /// arithmetic and the search repeats, up to 12 times: 10 becomes 13, 17, 22, while sizes 1 and
    /// 2 never grow. An empty result means the last try also found nothing.
    /// </summary>
    public static List<HullNode> GetNearbyPoints(HullLine line, List<HullNode> nodeList, int scaleFactor)
    {
        List<HullNode> nodes = new List<HullNode>();
        int[] boundary;

        for (int k = 0; k < 12 && nodes.Count == 0; k++)
        {
            boundary = GetBoundary(line, scaleFactor);
            for (int i = 0; i < nodeList.Count; i++)
            {
                HullNode node = nodeList[i];
                if ((node.x != line.nodes[0].x || node.y != line.nodes[0].y) && (node.x != line.nodes[1].x || node.y != line.nodes[1].y))
                {
                    var x = (int)Math.Floor(node.x / scaleFactor);
                    var y = (int)Math.Floor(node.y / scaleFactor);
                    if (x >= boundary[0] && x <= boundary[2] && y >= boundary[1] && y <= boundary[3])
                    {
                        nodes.Add(node);
                    }
                }
            }
            scaleFactor = scaleFactor * 4 / 3;
        }
        return nodes;
    }

    /// <summary>
    /// For each end of line, finds the far node of the other hull edge that meets it there. It
    /// scans edges in order and stops once two matches are counted, so each end of line should
    /// appear in exactly one other edge; if fewer than two are found, j runs past the end of
    /// concave_hull and the indexer throws.
    /// </summary>
    public static HullNode[] GetHullNearbyNodes(HullLine line, List<HullLine> concave_hull)
    {
        HullNode[] hulls = new HullNode[2];
        int id1 = line.nodes[0].id;
        int id2 = line.nodes[1].id;

        int testID;
        int i = 0,
            j = 0,
            k = 0,
            l = 1;
        while (i < 2)
        {
            k = 0;
            l = 1;
            // k and l step through (0,1) and then (1,0), so each endpoint of edge j is tested and
            // paired with the opposite endpoint.
            while (k < 2)
            {
                testID = concave_hull[j].nodes[k].id;
                // The id2 check keeps line itself from counting if it is still in the list.
                if (testID == id1 && concave_hull[j].nodes[l].id != id2)
                {
                    hulls[0] = concave_hull[j].nodes[l];
                    i++;
                }
                else if (testID == id2 && concave_hull[j].nodes[l].id != id1)
                {
                    hulls[1] = concave_hull[j].nodes[l];
                    i++;
                }
                k++;
                l--;
            }
            j++;
        }

        return hulls;
    }
}

/// <summary>
/// Segment between two hull nodes. CalcConcaveHull sets isChecked once SetConcave found no point
/// for the segment, and later passes then carry it over without a search.
/// </summary>
public class HullLine(HullNode n1, HullNode n2)
{
    public bool isChecked;
    public HullNode[] nodes = new HullNode[] { n1, n2 };

    public static double GetLength(HullNode node1, HullNode node2)
    {
        // Squared distance, with no square root; callers only compare and sort with it.
        return Math.Pow((node1.y - node2.y), 2) + Math.Pow((node1.x - node2.x), 2);
    }
}

/// <summary>
/// Point with an id. Removal from unused_nodes, the neighbour search and the tangent test match
/// points by id, so ids need to be distinct; the two-argument constructor leaves id at 0.
/// </summary>
public class HullNode
{
    public int id = 0;
    public double x;
    public double y;

    public HullNode(double x, double y)
    {
        this.x = x;
        this.y = y;
    }
    public HullNode(double x, double y, int id)
    {
        this.x = x;
        this.y = y;
        this.id = id;
    }
}

public class Hulls
{
    /*
     * Initialize hull with one or more borders around it.
     * Set concavityFactor in order to get a more defined hull.
     * concavityFactor between -1 and 1 where 1 is a convex hull
     * and -1 is too concave and much smaller than the wanted hull
     */
    public static int scaleFactor;
    /// <summary>
    /// Points not yet on the hull; CalcConcaveHull draws candidates from here and removes each one
    /// it uses.
    /// </summary>
    public static List<HullNode> unused_nodes = new List<HullNode>();
    public static List<HullLine> hull_convex_edges = new List<HullLine>();
    public static List<HullLine> hull_concave_edges = new List<HullLine>();

    const int TURN_LEFT = 1;
    const int TURN_RIGHT = -1;
    const int TURN_NONE = 0;

    /// <summary>
    /// Turns the convex hull's node order into edges between consecutive nodes, plus a closing edge
    /// from the first node to the last.
    /// </summary>
    public static List<HullLine> GetHull(List<HullNode> nodes)
    {
        List<HullNode> hull = new List<HullNode>();
        List<HullLine> lines = new List<HullLine>();
        hull = new List<HullNode>();
        hull.AddRange(ConvexHull(nodes));
        for (int i = 0; i < hull.Count - 1; i++)
        {
            lines.Add(new HullLine(hull[i], hull[i + 1]));
        }
        lines.Add(new HullLine(hull[0], hull[hull.Count - 1]));
        return lines;
    }
    public List<HullLine> GetConcaveHullEdges()
    {
        return hull_concave_edges;
    }
    public List<HullLine> GetConvexHullEdges()
    {
        return hull_convex_edges;
    }
    public void LoadPoints(List<HullNode> nodes)
    {
        // The static lists are appended to, not replaced, so a second call adds to the earlier
        // point set.
        unused_nodes.AddRange(nodes);
        hull_convex_edges.AddRange(GetHull(nodes));
        foreach (HullLine line in hull_convex_edges)
        {
            foreach (HullNode node in line.nodes)
            {
                // Hull nodes are removed by id; each node appears in two edges, and the Find check
                // skips the second removal.
                if (unused_nodes.Find(a => a.id == node.id) != null)
                {
                    unused_nodes.Remove(unused_nodes.Where(a => a.id == node.id).First<HullNode>());
                }
            }
        }
    }

    /// <summary>
    /// Direction from p1 to p2 in degrees, through Atan2; (0,0) to (1,1) gives 45. When p1 is the
    /// lowest point, results fall between 0 and 180.
    /// </summary>
    public static double GetAngle(HullNode p1, HullNode p2)
    {
        double xDiff = p2.x - p1.x;
        return Math.Atan2(p2.y - p1.y, xDiff) * 180 / Math.PI;
    }

    /// <summary>
    /// Graham scan: takes the lowest point (the first one on ties), sorts the rest by angle around
    /// it, then keeps only left turns, which gives the hull counter-clockwise from that point. It
    /// needs at least three points: with two, sortedPoints[1] throws, and with one, MergeSort gets
    /// an empty list and recurses until the stack overflows.
    /// </summary>
    public static List<HullNode> ConvexHull(List<HullNode> points)
    {
        HullNode p0 = null;
        foreach (HullNode point in points)
        {
            // Find bottom left node
            if (p0 == null)
            {
                p0 = point;
            }
            else if (p0.y > point.y)
            {
                p0 = point;
            }
        }
        var sortedPoints = new List<HullNode>();
        foreach (HullNode point in points)
        {
            // Compared by reference, so a second point at p0's coordinates is still sorted in.
            if (!ReferenceEquals(p0, point))
            {
                sortedPoints.Add(point);
            }
        }
        sortedPoints = MergeSort(p0, sortedPoints);

        List<HullNode> hull = new List<HullNode>();
        // The first three nodes go in unchecked; KeepLeft can pop the third later if it makes a
        // non-left turn.
        hull.Add(p0);
        hull.Add(sortedPoints[0]);
        hull.Add(sortedPoints[1]);
        sortedPoints.RemoveAt(0);
        sortedPoints.RemoveAt(0);

        foreach (HullNode point in sortedPoints)
        {
            KeepLeft(hull, point);
        }

        return hull;
    }

    /// <summary>
    /// Pops the top node while the two top nodes and r do not make a left turn, which also drops
    /// collinear points, then pushes r unless it is already on top.
    /// </summary>
    static public void KeepLeft(List<HullNode> hull, HullNode r)
    {
        while (hull.Count > 1 && Turn(hull[hull.Count - 2], hull[hull.Count - 1], r) != TURN_LEFT)
        {
            hull.RemoveAt(hull.Count - 1);
        }

        if (hull.Count == 0 || !ReferenceEquals(hull[hull.Count - 1], r))
        {
            hull.Add(r);
        }
    }
    /// <summary>
    /// Sign of the cross product of (q - p) and (r - p), positive for a left turn; KeepLeft
    /// compares it with TURN_LEFT. Example: p=(0,0), q=(1,0), r=(0,1) give 1*1 - 0*0 = 1.
    /// </summary>
    static public int Turn(HullNode p, HullNode q, HullNode r)
    {
        //if line from p--r has anticlockwise rotation relative to line from point p--q
        return ((q.x - p.x) * (r.y - p.y) - (r.x - p.x) * (q.y - p.y)).CompareTo(0);
    }
    /// <summary>
    /// Sorts by GetAngle from p0, ascending. The recursion only stops at one element, so an empty
    /// list never returns. When two angles are equal, the node from the right half goes first.
    /// </summary>
    static public List<HullNode> MergeSort(HullNode p0, List<HullNode> arrPoint)
    {
        if (arrPoint.Count == 1) return arrPoint;

        List<HullNode> result = new List<HullNode>();

        int middle = arrPoint.Count / 2;
        List<HullNode> leftSide = arrPoint.GetRange(0, middle);
        List<HullNode> rightSide = arrPoint.GetRange(middle, arrPoint.Count - middle);

        leftSide = MergeSort(p0, leftSide);
        rightSide = MergeSort(p0, rightSide);

        int leftIndex = 0;
        int rightIndex = 0;

        for (int i = 0; i < leftSide.Count + rightSide.Count; i++)
        {
            if (leftIndex == leftSide.Count)
            {
                result.Add(rightSide[rightIndex]);
                rightIndex++;
            }
            else if (rightIndex == rightSide.Count)
            {
                result.Add(leftSide[leftIndex]);
                leftIndex++;
            }
            else if (GetAngle(p0, leftSide[leftIndex]) < GetAngle(p0, rightSide[rightIndex]))
            {
                result.Add(leftSide[leftIndex]);
                leftIndex++;
            }
            else
            {
                result.Add(rightSide[rightIndex]);
                rightIndex++;
            }
        }

        return result;
    }

    /// <summary>
    /// Starts from the convex edges sorted longest first and works in passes. Each pass pops the n
    /// edges present at its start from the front and appends their results to the back, so edges
    /// made in a pass wait for the next pass. The loop ends after a pass that splits no edge.
    /// </summary>
    public void CalcConcaveHull(decimal concavity, int scaleFactor, bool isSquareGrid)
    {
        hull_concave_edges = new List<HullLine>(hull_convex_edges.OrderByDescending(a => HullLine.GetLength(a.nodes[0], a.nodes[1])).ToList());
        List<HullLine> t = new List<HullLine>();
        HullLine line;
        int n;
        bool newPointAdded = false;
        do
        {

            newPointAdded = false;
            n = hull_concave_edges.Count;
            for (int i = 0; i < n; i++)
            {
                line = hull_concave_edges[0];
                const double x = 513475.558475968;
                const double y = 5827887.5272841;
                const double x2 = 513380.31109162;
                const double y2 = 5827383.58961116;
                const double tolerance = 0.000001;
                // Each coordinate of both nodes is matched within a relative tolerance of one
                // millionth; a match only turns on debugMessages.
                if (line.nodes[0].x > x * (1 - tolerance) && line.nodes[0].x < x * (1 + tolerance) && line.nodes[0].y > y * (1 - tolerance) && line.nodes[0].y < y * (1 + tolerance) && line.nodes[1].x > x2 * (1 - tolerance) && line.nodes[1].x < x2 * (1 + tolerance) && line.nodes[1].y > y2 * (1 - tolerance) && line.nodes[1].y < y2 * (1 + tolerance))
                {
                    HullFunctions.EnableDebug();
                }
                // The edge is removed before SetConcave, so the hull list passed there no longer
                // contains it.
                hull_concave_edges.RemoveAt(0);
                t = new List<HullLine>();
                if (!line.isChecked)
                {
                    // scaleFactor here is the parameter, not the static field of the same name.
                    List<HullNode> nearbyPoints = HullFunctions.GetNearbyPoints(line, unused_nodes, scaleFactor);
                    t.AddRange(HullFunctions.SetConcave(line, nearbyPoints, hull_concave_edges, concavity, isSquareGrid));
                    newPointAdded = newPointAdded || t.Count > 1;
                    if (t.Count > 1)
                    {
                        // t[0] joins the chosen point to the edge's first node, which is already
                        // on the hull, so this takes the chosen point out of unused_nodes.
                        foreach (HullNode node in t[0].nodes)
                        {
                            if (unused_nodes.Find(a => a.id == node.id) != null)
                            {
                                unused_nodes.Remove(unused_nodes.Where(a => a.id == node.id).First<HullNode>());
                            }
                        }
                    }
                    else
                    {
                        // Marked so that later passes put it back without searching again.
                        t[0].isChecked = true;
                    }
                }
                else
                {
                    t.Add(line);
                }
                hull_concave_edges.AddRange(t);
            }
            // Sorts again so the next pass also starts with the longest edges.
            hull_concave_edges = hull_concave_edges.OrderByDescending(a => HullLine.GetLength(a.nodes[0], a.nodes[1])).ToList();
            n = hull_concave_edges.Count;
        } while (newPointAdded);
    }
}

namespace CropRecordsPCL.GIS;

public class NorthingEastingPoints
{
    public IEnumerable<WorkingNorthingEastingLookupPoint> Points()
    {
        return listOfNorthingEasting;
    }

    /// <summary>
    /// Adds a point to the list.
    /// </summary>
    /// <param name="point"></param>
    public void Add(WorkingNorthingEastingLookupPoint point)
    {
        listOfNorthingEasting.Add(point);
    }

    readonly List<WorkingNorthingEastingLookupPoint> listOfNorthingEasting = new();
    /// <summary>
    /// Null until InitializeNorthingEastingDict runs. Points added afterwards are not seen by
    /// NorthingEastingLookup until it runs again.
    /// </summary>
    private Dictionary<(double, double), double> northingEastingDict;

    public int Count => listOfNorthingEasting.Count;

    public void InitializeNorthingEastingDict()
    {
        // Throws ArgumentException if two points share the same northing and easting.
        this.northingEastingDict = this.listOfNorthingEasting.ToDictionary(
            p => (p.northing, p.easting), 
            p => p.value);
    }

    /// <summary>
    /// This is a slow method that searches the list one point at a time.
    /// </summary>
    public double FindValueOfNorthingEasting(double northing, double easting)
    {
        foreach (var i in this.listOfNorthingEasting)
        {
            // Uses exact double equality, so the query must carry the stored values exactly. With
            // duplicates, the first one added wins.
            if ((i.easting == easting) && (i.northing == northing))
                return i.value;
        }

        throw new InvalidOperationException(
            "You searched for the value of northing =" + northing + 
            ", easting=" + easting + " in the grid, but it was not found.");
    }

    /// <summary>
    /// This method finds the value of a matching northing and easting point somewhere
    /// in our northingEastingDict.  This search is very fast.  This search would be
    /// very fast even if our dictionary contained millions of elements.
    /// </summary>
    public double NorthingEastingLookup(double northing, double easting)
    {
        // The key order is (northing, easting), matching the dictionary build.
        if (this.northingEastingDict.TryGetValue((northing, easting), out double value))
        {
            return value;
        }

        throw new InvalidOperationException("You searched for the value of northing =" + northing +
                                            ", easting=" + easting +
                                            " in the grid, but it was not found.");
    }
}

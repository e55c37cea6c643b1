/*
 * Represents a multi-part polygon record with drawing colours and a line width, and converts it to
 * and from the record's byte layout. Reading fills the bounds, the part and point counts, and
 * Parts from bytes. Writing emits the stored bounds and counts, then a start-index table and the
 * points taken from Parts. RecalculateXYMinMax(true), called by RefreshContentLength, brings the
 * bounds and counts into line with Parts, so it has to run after Parts is edited and before the
 * record is written.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS;

public class PolygonRecord: ShapeFileRecord
{
    private int _NumParts;
    private int _NumPoints;
    public List<PolygonPart> Parts = new List<PolygonPart>();
    public double Xmin { get; set; }
    public double Ymin { get; set; }
    public double Xmax { get; set; }
    public double Ymax { get; set; }
    public SKColor PolygonColor { get; set; } = SKColors.Green;
    public SKColor LineColor { get; set; } = SKColors.Red;
    public double LineWidth { get; set; } = 1.0;
    public string Name { get; }
    public string Description { get; }

    /// <summary>
    /// Name and Description have no setter, so this constructor is the only place they are
    /// assigned.
    /// </summary>
    public PolygonRecord (string name, string description, SKColor polygonColor, SKColor lineColor, double lineWidth):this()
    {
        Name  = name;
        Description = description;
        PolygonColor = polygonColor;
        LineColor = lineColor;
        LineWidth = lineWidth;
    }

    public PolygonRecord() { }

    public void RecalculateXYMinMax(bool updateNumParts = false)
    {
        // Starts from the opposite extremes so that the first point sets every bound; with no
        // points, the bounds keep these sentinel values.
        Xmin = double.MaxValue;
        Ymin = double.MaxValue;
        Xmax = double.MinValue;
        Ymax = double.MinValue;

        int iPointCount = 0;

        foreach (PolygonPart Part in Parts)
        {
            for (int i=0;i< Part.Points.Count(); i++)
            {
                PolygonPartPoint Point =Part.Points[i];

                if (Point.X < Xmin)
                    Xmin = Point.X;
                if (Point.Y < Ymin)
                    Ymin = Point.Y;
                if (Point.X > Xmax)
                    Xmax = Point.X;
                if (Point.Y > Ymax)
                    Ymax = Point.Y;

                iPointCount++;
            }
        }
        // Counts are rewritten only on request, so a bounds-only call leaves Size and the written
        // header counts unchanged.
        if (updateNumParts)
        {
            _NumParts = Parts.Count;

            _NumPoints = iPointCount;
        }
    }

    public override ShapeType ShapeType { get { return ShapeType.Polygon; } }
    public override string ShapeTypeDescription { get { return "Polygon"; } }

    public override int Size //Size of the record in Bytes
    {
        // Example: one part of 5 points gives 44 + 4 + 80 = 128 bytes.
        get { return 44 + 4 * _NumParts + _NumPoints * 16; }
    }

    public override void RefreshContentLength()
    {
        RecalculateXYMinMax(true);

        // For that example, ContentLength becomes 84: the size after the 44-byte fixed block of
        // type, bounds and two counts.
        ContentLength = Size - 44;
    }

    protected override Boolean SetRecordContentsBytes(ref byte[] Bytes, int CurrentIndex)
    {
        Xmin = BitConverter.ToDouble(Bytes, CurrentIndex + 4);
        Ymin = BitConverter.ToDouble(Bytes, CurrentIndex + 12);
        Xmax = BitConverter.ToDouble(Bytes, CurrentIndex + 20);
        Ymax = BitConverter.ToDouble(Bytes, CurrentIndex + 28);

        _NumParts = BitConverter.ToInt32(Bytes, CurrentIndex + 36);
        _NumPoints = BitConverter.ToInt32(Bytes, CurrentIndex + 40);

        // Long arithmetic keeps huge counts from overflowing the bound check, so the part table
        // and every point are known to fit inside the buffer before any of them is read.
        if (_NumParts < 0 || _NumPoints < 0 ||
            (long)CurrentIndex + 44 + (long)_NumParts * 4 + (long)_NumPoints * 16 > Bytes.Length)
            return false;

        for (int i = 0; i < _NumParts; i++)
        {
            PolygonPart PolygonPart = new PolygonPart();
            int FirstPointIndex = BitConverter.ToInt32(Bytes, CurrentIndex + 44 + i * 4);
            // A part ends where the next one begins, and the last part ends at the total point
            // count. Example: starts of 0 and 4 with 10 points give parts of 4 and 6 points.
            int NextFirstPointIndex = _NumPoints;
            if (i + 1 < _NumParts)
            {
                NextFirstPointIndex = BitConverter.ToInt32(Bytes, CurrentIndex + 44 + (i + 1) * 4);
            }

            // Rejects start indices that are negative, decreasing, or beyond the point total.
            if (FirstPointIndex < 0 || NextFirstPointIndex < FirstPointIndex || NextFirstPointIndex > _NumPoints)
                return false;

            PolygonPart.NumPoints = NextFirstPointIndex - FirstPointIndex;
            Parts.Add(PolygonPart);
        }

        // Points follow the part table in part order, 16 bytes each, X then Y.
        CurrentIndex = CurrentIndex + 44 + _NumParts * 4;

        foreach (PolygonPart Part in Parts)
        {
            for (int j = 0; j < Part.NumPoints; j++)
            {
                Double X = BitConverter.ToDouble(Bytes, CurrentIndex);
                Double Y = BitConverter.ToDouble(Bytes, CurrentIndex + 8);
                Part.Points.Add(new PolygonPartPoint(X, Y));
                CurrentIndex = CurrentIndex + 16;
            }
        }

        return true;
    }
    /// <summary>
    /// Writes the header, bounds and counts, then the part index table and the points.
    /// </summary>
    protected override void GetRecordContentsBytes(ref byte[] bytes, int currentIndex, ShapeFile shapeFile)
    {
        Array.Copy(BitConverter.GetBytes((int)ShapeType.Polygon), 0, bytes, currentIndex, 4);
        Array.Copy(BitConverter.GetBytes(Xmin), 0, bytes, currentIndex + 4, 8);
        Array.Copy(BitConverter.GetBytes(Ymin), 0, bytes, currentIndex + 12, 8);
        Array.Copy(BitConverter.GetBytes(Xmax), 0, bytes, currentIndex + 20, 8);
        Array.Copy(BitConverter.GetBytes(Ymax), 0, bytes, currentIndex + 28, 8);

        Array.Copy(BitConverter.GetBytes(_NumParts), 0, bytes, currentIndex + 36, 4);
        Array.Copy(BitConverter.GetBytes(_NumPoints), 0, bytes, currentIndex + 40, 4);

        // The index table is rebuilt from Parts as running point totals, but the header counts
        // come from the stored fields, so the two agree only after RefreshContentLength. The
        // buffer needs Size bytes from currentIndex.
        int index = currentIndex + 44;
        int firstPointIndex = 0;
        foreach (PolygonPart Part in Parts)
        {
            Array.Copy(BitConverter.GetBytes(firstPointIndex), 0, bytes, index, 4);
            index += 4;
            firstPointIndex += Part.Points.Count();
        }

        foreach (PolygonPart Part in Parts)
        {
            for (int i = 0; i < Part.Points.Count(); i++)
            {
                Array.Copy(BitConverter.GetBytes(Part.Points[i].X), 0, bytes, index, 8);
                Array.Copy(BitConverter.GetBytes(Part.Points[i].Y), 0, bytes, index + 8, 8);
                index += 16;
            }
        }
    }
}

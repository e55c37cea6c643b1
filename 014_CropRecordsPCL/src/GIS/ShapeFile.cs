/*
 * Reads, builds and writes shapefiles: a .shp geometry stream, its .shx index and a .dbf attribute
 * table held in CR_DBF. The static loaders read the .shp bytes through SetBytes, which fills the
 * header properties and Records, and then load the sibling .dbf when one exists. The DBF accessors
 * find columns by exact name and read or edit numeric cells. The grid helpers turn rows or GPS
 * points into de-duplicated northing/easting points by converting between lat/long and UTM.
 * GetBytes serialises Records, while GetPolygonTypeOfShapefileBytes writes either the boundary
 * ring or the polygons list, calling the server once per ring to decide which rings are holes.
 * Both writers overwrite the shared bounding-box and Z properties.
 */
using System.Text.Json.Serialization;
using System.Reflection;
using CoordinateSharp;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using GeoLibrary.Model;
using Newtonsoft.Json;
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// Represents a shapefile that can be read from or written to disk
    /// </summary>
    public class ShapeFile
    {
        /// <summary>
        /// Z and M ranges from the .shp header at bytes 68 to 99. SetBytes fills all four. The
        /// writers recompute only the Z pair, falling back to 0 when no Z was seen, and copy the M
        /// pair back unchanged, so a new instance writes 0 for M.
        /// </summary>
        private double _Zmin;
        private double _Zmax;
        private double _Mmin;
        private double _Mmax;

        /// <summary>
        /// Zone number used by GenerateNorthingEastingPointsOnce when it converts UTM back to
        /// lat/long. It is set by LoadShapeFile, SetVerisUTMZone or
        /// GenerateNorthingEastingPointsOnceFromGPS. It defaults to 0, and any value of 0 or more
        /// makes that method pass true as its WGS84/NAD83 flag.
        /// </summary>
        public int UTMZone = 0;
        public string UTMZoneLetter = "";

        public const string NotAValidShapeFile = "This is not a valid shapefile. Bytes <= 100 - not valid";
        /// <summary>
        /// Holds the file type recognised by GenerateNorthingEastingPointsOnce. Only "EM38",
        /// "VERIS" and "TSM" are ever stored here, and a stored value stays on the instance between
        /// calls.
        /// </summary>
        private string CalculatedGridType = "";

        /// <summary>
        /// Ring of x/y points, closed by repeating its first point when built by the
        /// Make...FromPredefinedPoints methods. MoveBoundaryPointsIntoDBF, IsPointInsideBoundary
        /// and the no-polygon path of GetPolygonTypeOfShapefileBytes read it.
        /// </summary>
        public IList<ConvexHullSimplePoint> boundary;

        /// <summary>
        /// Polygons written by GetPolygonTypeOfShapefileBytes. Only the first LineString of each is
        /// used. That method replaces this list with a copy sorted by descending absolute area.
        /// </summary>
        public IList<Polygon> polygons = new List<Polygon>();

        /// <summary>
        /// Geometry records in file order. SetBytes appends to this list without clearing it, and
        /// GetBytes renumbers the records from 1 in this order.
        /// </summary>
        public List<ShapeFileRecord> Records { get; } = new List<ShapeFileRecord>();
        public CR_PELDANEX_VAF CR_PELDANEX_VAF { get; set; } = new CR_PELDANEX_VAF();
        public CR_DBF CR_DBF { get; set; } = new CR_DBF();

        public ShapeFile()
        {
        }


        /// <summary>
        /// File length from the header, in 16-bit words as the format stores it, so 50 means a
        /// 100-byte file with no records.
        /// </summary>
        public int FileLength { get; set; }

        /// <summary>
        /// Adds the column to the attribute table only; existing rows are not given a matching cell
        /// by this method.
        /// </summary>
        public void AppendColumn(CR_DBF_Column col)
        {
            CR_DBF.AppendColumn(col);
        }


        /// <summary>
        /// Return the number of rows of data. This makes it quick and easy to iterate over records. 
        /// </summary>
        /// <returns></returns>
        public int RowCount()
        {
            return CR_DBF.Rows.Count;
        }

        /// <summary>
        /// Get a number value. The rownumber is 0 based. 
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="rowNumber"></param>
        /// <returns></returns>
        public double GetValue(string colName, int rowNumber)
        {
            // Columns are searched in order with a case-sensitive, exact FieldName match, and the
            // first match wins. rowNumber is 0-based here.
            int colNumber = -1;

            // Find the column first
            for (int index = 0; index < CR_DBF.Columns.Count; index++)
            {
                if (CR_DBF.Columns.ElementAt(index).FieldName == colName)
                {
                    colNumber = index;
                    break;
                }
            }

            // Now get the cell value
            if (colNumber != -1)
            {
                return Convert.ToDouble(((CR_DBF_Number_Cell)CR_DBF.Rows.ElementAt(rowNumber).Cells.ElementAt(colNumber)).Value);
            }
            else
            {
                throw new Exception("Couldn't find a column that has the name " + colName + " in this dataset.");
            }
        }

        /// <summary>
        /// Use this to replace the GetValue if you want to only find the column once, as it finds it faster by row number. 
        /// </summary>
        public double GetValue(int shapeFileColumnID, int rowNumber)
        {
            // Skips the column search. shapeFileColumnID is the 0-based position that GetColumnID
            // or FindColumnNumber returns, which suits loops over many rows.
            return Convert.ToDouble(((CR_DBF_Number_Cell)CR_DBF.Rows.ElementAt(rowNumber).Cells.ElementAt(shapeFileColumnID)).Value);
        }


        /// <summary>
        /// Returns a cell's raw text whether the column is numeric or character. Any other cell
        /// type throws.
        /// </summary>
        public string GetStringValue(string colName, int rowNumber)
        {
            int colNumber = -1;

            // Find the column first
            for (int index = 0; index < CR_DBF.Columns.Count; index++)
            {
                if (CR_DBF.Columns.ElementAt(index).FieldName == colName)
                {
                    colNumber = index;
                    break;
                }
            }

            // Now get the cell value
            if (colNumber != -1)
            {
                // Unlike GetValue, rowNumber here is 1-based: 1 reads the first DBF row and 0
                // throws out of range.
                var cell = CR_DBF.Rows.ElementAt(rowNumber - 1).Cells.ElementAt(colNumber);
                // A numeric cell's stored text is returned as is, without parsing or reformatting.
                if (cell is CR_DBF_Number_Cell C1)
                {
                    return C1.Value;

                }
                else if (cell is CR_DBF_Character_Cell C)
                {
                    return C.Value;
                }
                else
                {
                    throw new Exception("Unknown shape element format");
                }
            }
            else
            {
                throw new Exception("Couldn't find a column that has the name " + colName + " in this dataset.");
            }
        }

        /// <summary>
        /// True when GetColumnID finds an exact, case-sensitive FieldName match.
        /// </summary>
        public bool DoesColumnExist(string colName)
        {
            if (GetColumnID(colName) != -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the 0-based index of the first column with this exact name, or -1 when none
        /// matches, including when there are no columns.
        /// </summary>
        public int GetColumnID(string colName)
        {
            int colNumber = -1;

            // Find the column first
            for (int index = 0; index < CR_DBF.Columns.Count; index++)
            {
                if (CR_DBF.Columns.ElementAt(index).FieldName == colName)
                {
                    colNumber = index;
                    break;
                }
            }
            return colNumber;
        }


        /// <summary>
        /// Stores the number as text formatted with the current culture's double.ToString. The
        /// target cell must be numeric. The method returns true on success and throws instead of
        /// returning false.
        /// </summary>
        public bool EditValue(string colName, int rowNumber, double newValue)
        {
            int colNumber = -1;

            // Find the column first
            for (int index = 0; index < CR_DBF.Columns.Count; index++)
            {
                if (CR_DBF.Columns.ElementAt(index).FieldName == colName)
                {
                    colNumber = index;
                    break;
                }
            }

            // Now get the cell value
            if (colNumber != -1)
            {
                ((CR_DBF_Number_Cell)CR_DBF.Rows.ElementAt(rowNumber).Cells.ElementAt(colNumber)).Value = newValue.ToString();
                return true;
            }
            else
            {
                throw new Exception("Couldn't find a column that has the name " + colName + " in this dataset.");
            }
        }


        /// <summary>
        /// Unlike GetColumnID, this throws rather than returning -1. It also checks for a null
        /// table or a null column list before searching.
        /// </summary>
        public int FindColumnNumber(string columnName)
        {
            if (CR_DBF == null)
            {
                throw new Exception("The DBF has not been loaded for this shapefile, so I cannot find the column in the DBF with the name " + columnName);
            }
            if (CR_DBF.Columns == null)
            {
                throw new Exception("The DBF columns has not been loaded for this shapefile, so I cannot find the column in the DBF with the name " + columnName);
            }
            for (int index = 0; index < CR_DBF.Columns.Count; index++)
            {
                if (CR_DBF.Columns[index].FieldName == columnName)
                {
                    return index;
                }
            }
            throw new Exception("The column name " + columnName + " was not found in this shapefile.");
        }


        /// <summary>
        /// Every row must hold a numeric, parseable cell in the column, since one character cell
        /// makes the cast throw. The values are gathered in row order and passed to
        /// BasicMath.GetMedian.
        /// </summary>
        public double median(string colName)
        {
            int colNumber = -1;

            // Find the column first
            for (int index = 0; index < CR_DBF.Columns.Count; index++)
            {
                if (CR_DBF.Columns.ElementAt(index).FieldName == colName)
                {
                    colNumber = index;
                    break;
                }
            }

            // Now get the cell value
            if (colNumber != -1)
            {
                // The array is sized to the row count, so a table with no rows passes an empty
                // array.
                double[] doubleList = new double[CR_DBF.Rows.Count];
                for (int cellNumber = 0; cellNumber < CR_DBF.Rows.Count; cellNumber++)
                {
                    var theCell = (CR_DBF_Number_Cell)CR_DBF.Rows.ElementAt(cellNumber).Cells.ElementAt(colNumber);
                    doubleList[cellNumber] = Convert.ToDouble(theCell.Value);

                }
                return BasicMath.GetMedian(doubleList);
            }
            else
            {
                throw new Exception("Couldn't find a column that has the name " + colName + " in this dataset.");
            }
        }



        /// <summary>
        /// Computed from the attribute table on each read. GenerateNorthingEastingPointsOnce uses
        /// it to pick fixed column positions.
        /// </summary>
        public string TypeOfShapeFile
        {
            get { return CR_DBF.TypeOfShapeFile(); }
        }

        /// <summary>
        /// Longitude gives x and latitude gives y. At least two points are required, the box must
        /// have width and height, and the result is also stored in the header bounding-box
        /// properties.
        /// </summary>
        public (double xminGPS, double xmaxGPS, double yminGPS, double ymaxGPS) GenerateXYMaxMinBasedOffGPSPoints(NorthingEastingPoints northingEastingPoints)
        {

            // First calculate the max and min x and y
            if (northingEastingPoints.Count < 2)
            {
                throw new Exception("Cannot compute the bounding box by points, no points are supplied.");
            }
            // Minimums start at double.MaxValue and maximums at double.MinValue, so the first
            // point replaces all four. For example, points (lon 10, lat 50) and (lon 11, lat 52)
            // give x 10..11 and y 50..52.
            double xmin = Double.MaxValue;
            double ymin = Double.MaxValue;
            double xmax = Double.MinValue;
            double ymax = Double.MinValue;

            foreach (var pts in northingEastingPoints.Points())
            {
                if (pts.latitude > ymax)
                {
                    ymax = pts.latitude;
                }
                if (pts.latitude < ymin)
                {
                    ymin = pts.latitude;
                }
                if (pts.longitude > xmax)
                {
                    xmax = pts.longitude;
                }
                if (pts.longitude < xmin)
                {
                    xmin = pts.longitude;
                }
            }
            // Points that all share one longitude or one latitude, even if there are many, have no
            // area and are rejected here.
            if (xmax == xmin)
            {
                throw new Exception("xMax and xMin are the same, there is no area to the grid.");
            }
            if (ymax == ymin)
            {
                throw new Exception("yMax and yMin are the same, there is no area to the grid.");
            }
            // Overwrites the header bounding box, which CenterPoint and the writers' header output
            // also use.
            XmaxGPS = xmax;
            YmaxGPS = ymax;
            XminGPS = xmin;
            YminGPS = ymin;
            return (xmin, xmax, ymin, ymax);
        }

        /// <summary>
        /// Same min/max scan over the points' northing and easting, with the same two-point
        /// minimum. It has no zero-extent checks and does not touch the header properties.
        /// </summary>
        public (double xmin, double xmax, double ymin, double ymax) GenerateXYMaxMinBasedOffNorthingEastingPoints(NorthingEastingPoints northingEastingPoints)
        {

            // First calculate the max and min x and y
            if (northingEastingPoints.Count < 2)
            {
                throw new Exception("Cannot compute the bounding box by points, not enough points are supplied.");
            }
            double xmin = Double.MaxValue;
            double ymin = Double.MaxValue;
            double xmax = Double.MinValue;
            double ymax = Double.MinValue;
            foreach (WorkingNorthingEastingLookupPoint pts in northingEastingPoints.Points())
            {
                if (pts.northing > xmax)
                {
                    xmax = pts.northing;
                }
                if (pts.northing < xmin)
                {
                    xmin = pts.northing;
                }
                if (pts.easting > ymax)
                {
                    ymax = pts.easting;
                }
                if (pts.easting < ymin)
                {
                    ymin = pts.easting;
                }
            }
            return (xmin, xmax, ymin, ymax);
        }

        /// <summary>
        /// Loads a .shp and its sibling .dbf. When a zone string is given, it must be a two-digit
        /// zone followed by a letter, so "13U" sets zone 13 and letter "U", and "09U" is needed for
        /// zone 9.
        /// </summary>
        public static ShapeFile LoadShapeFile(string shapeFile, string UTMZone)
        {
            byte[] shapes = File.ReadAllBytes(shapeFile);
            ShapeFile SF = new ShapeFile();

            // Geometry is parsed first, so a file of 100 bytes or fewer throws before the zone
            // string is checked.
            SF.SetBytes(ref shapes);

            if (!String.IsNullOrEmpty(UTMZone))
            {

                // The zone number is stored before the letter is validated, so a bad letter throws
                // after UTMZone has already been changed.
                SF.SetVerisUTMZone(Convert.ToInt32(UTMZone.Substring(0, 2)));
                // A two-character zone such as "13" passes the parse above but fails here.
                if (UTMZone.Length < 3)
                {
                    throw new Exception("TERRAPLOT ERROR: LoadShapeFile: Zone Letter was not supplied. You need to supply a zone letter with the zone to convert this to GPS Lat/Long. e.g. 13U");
                }
                if (Char.IsLetter(UTMZone[2]))
                {
                    SF.SetVerisUTMZoneLetter(Convert.ToString(UTMZone[2]));
                }
                else
                {
                    throw new Exception("TERRAPLOT ERROR: LoadShapeFile: Zone Letter was not supplied. You need to supply a zone letter with the zone to convert this to GPS Lat/Long. e.g. 13U");
                }
            }

            // The DBF path keeps the directory and base name and swaps the extension, so
            // "C:\f\field.shp" gives "C:\f\field.dbf". A missing DBF leaves the empty attribute
            // table from construction.
            var dbfFile = Path.Combine(Path.GetDirectoryName(shapeFile), Path.GetFileNameWithoutExtension(shapeFile)) + ".dbf";
            if (File.Exists(dbfFile))
            {
                byte[] bytes = File.ReadAllBytes(dbfFile);
                SF.SetDBF(ref bytes);
            }
            return SF;
        }

        /// <summary>
        /// Same load as LoadShapeFile without a zone string, so UTMZone stays 0 and UTMZoneLetter
        /// stays empty.
        /// </summary>
        public static ShapeFile Load4326ShapeFile(string shapeFile)
        {
            byte[] shapes = File.ReadAllBytes(shapeFile);
            ShapeFile SF = new ShapeFile();

            SF.SetBytes(ref shapes);
            var dbfFile = Path.Combine(Path.GetDirectoryName(shapeFile), Path.GetFileNameWithoutExtension(shapeFile)) + ".dbf";
            if (File.Exists(dbfFile))
            {
                byte[] bytes = File.ReadAllBytes(dbfFile);
                SF.SetDBF(ref bytes);
            }
            return SF;
        }

        public void SetVerisUTMZone(int UTMZone)
        {
            this.UTMZone = UTMZone;
        }
        public void SetVerisUTMZoneLetter(string UTMZoneLetter)
        {
            this.UTMZoneLetter = UTMZoneLetter;
        }

        /// <summary>
        /// Loads the .shp and its optional sibling .dbf exactly as Load4326ShapeFile does.
        /// </summary>
        public static ShapeFile LoadPointShapefile(string shpFilePath)
        {
            byte[] shapes = File.ReadAllBytes(shpFilePath);
            ShapeFile SF = new ShapeFile();

            SF.SetBytes(ref shapes);

            var dbfFile = Path.Combine(Path.GetDirectoryName(shpFilePath), Path.GetFileNameWithoutExtension(shpFilePath)) + ".dbf";
            if (File.Exists(dbfFile))
            {
                byte[] bytes = File.ReadAllBytes(dbfFile);
                SF.SetDBF(ref bytes);
            }
            return SF;
        }

        /// <summary>
        /// Turns each boundary point into a point record plus a DBF row. The boundary must be set
        /// and non-empty.
        /// </summary>
        public void MoveBoundaryPointsIntoDBF()
        {
            if (null == boundary)
            {
                throw new Exception("The boundary is not defined.");
            }
            if (boundary.Count() == 0)
            {
                throw new Exception("There are no points to copy over from the boundary into the DBF");
            }
            // The attribute table is replaced entirely, so earlier columns and rows are discarded.
            // Records is not cleared, so existing records stay ahead of the new points.
            CR_DBF = new CR_DBF();
            CR_DBF_Column Col1 = new CR_DBF_Column();
            Col1.ColumnType = CR_DBF_ColumnType.Number;
            Col1.FieldLength = 20;
            Col1.DecimalCount = 8;
            Col1.ColumnNumber = 1;
            Col1.FieldName = "Latitude";
            CR_DBF.Columns.Add(Col1);

            CR_DBF_Column Col2 = new CR_DBF_Column();
            Col2.ColumnType = CR_DBF_ColumnType.Number;
            Col2.FieldLength = 20;
            Col2.DecimalCount = 8;
            Col2.ColumnNumber = 2;
            Col2.FieldName = "Longitude";
            CR_DBF.Columns.Add(Col2);


            // Columns and cells are added in the same order, so cell 0 holds Latitude and cell 1
            // holds Longitude in each row.
            foreach (ConvexHullSimplePoint hull in boundary)
            {
                ConvexHullSimplePoint hullPoint = hull;
                PointRecord shapePoint = new PointRecord();
                shapePoint.X = hullPoint.x;
                shapePoint.Y = hullPoint.y;


                CR_DBF_Row dbfRow = new CR_DBF_Row();

                CR_DBF_Number_Cell Cell = new CR_DBF_Number_Cell();
                // Latitude comes from y and longitude from x, so a boundary point (x -97.5, y
                // 49.2) becomes the row "49.2", "-97.5".
                Cell.Value = hullPoint.y.ToString();
                dbfRow.Cells.Add(Cell);

                CR_DBF_Number_Cell Cell2 = new CR_DBF_Number_Cell();
                Cell2.Value = hullPoint.x.ToString();
                dbfRow.Cells.Add(Cell2);

                CR_DBF.Rows.Add(dbfRow);

                // Each point adds one record and one row, so after a call on an empty Records the
                // record count equals the row count.
                Records.Add(shapePoint);
            }


            ShapeType = CropRecordsPCL.GIS.ShapeType.Polygon;

        }

        /// <summary>
        /// Copies the grid points' X and Y unchanged and then repeats the first point to close the
        /// ring. An empty list throws at ElementAt(0).
        /// </summary>
        public void Make4326BoundaryFromPredefinedPoints(List<GridPoint> pointList)
        {
            boundary = new List<ConvexHullSimplePoint>();
            foreach (var xyzs in pointList)
            {
                boundary.Add(new ConvexHullSimplePoint(xyzs.X, xyzs.Y));
            }

            // The closing point makes the last vertex equal the first, and IsPointInsideBoundary's
            // first angle term then measures zero.
            boundary.Add(new ConvexHullSimplePoint(boundary.ElementAt(0).x, boundary.ElementAt(0).y));
        }

        /// <summary>
        /// Converts each point through CoordinateSharp to UTM easting (x) and northing (y), then
        /// closes the ring by repeating the first converted point. An empty list throws at
        /// ElementAt(0).
        /// </summary>
        public void MakeUTMBoundaryFromPredefinedPoints(List<GridPoint> pointList)
        {
            boundary = new List<ConvexHullSimplePoint>();
            foreach (var pt in pointList)
            {
                // Coordinate takes latitude first, so Y is passed as latitude and X as longitude.
                var c = new Coordinate(pt.Y, pt.X);
                var X = c.UTM.Easting;
                var Y = c.UTM.Northing;
                boundary.Add(new ConvexHullSimplePoint(X, Y));
            }
            boundary.Add(new ConvexHullSimplePoint(boundary.ElementAt(0).x, boundary.ElementAt(0).y));
        }

        /// <summary>
        /// Interpolates z at (xPosition, yPosition) on the plane through three 3D points, then
        /// clamps it to the range of the three z values.
        /// </summary>
        public static double GivenThreeXYZPointsDefiningAPlaneWhatIsZGivenXY(
    double Ax, double Ay, double Az,
    double Bx, double By, double Bz,
    double Cx, double Cy, double Cz,
    double xPosition,
    double yPosition)
        {
            //We need to know the coefficients A, B, C and D of the plane (since it is not horizontal) with the three points in.
            //The equation is Ax+By+Cz+D=0 where z is the unknown.
            //We know three points in the plane, each one will have three positions, call the three points the (x,y,z) points.
            //Naming the values in each group of three, they become
            // (xa, ya, za)
            // (xb, yb, zb) 
            // (xc, yc, zc)
            //Now, we can work out what A, B and C are by the three equations:
            // A*xa+B*ya+C*za+D=0
            // A*xb+B*yb+C*zb+D=0
            // A*xc+B*yc+C*zc+D=0

            double A = ((By - Ay) * (Cz - Az)) - ((Cy - Ay) * (Bz - Az));
            // A, B and C are the components of the cross product (B−A)×(C−A), the plane's normal.
            // For points (0,0,0), (1,0,1) and (0,1,0) they are −1, 0 and 1.
            double B = ((Bz - Az) * (Cx - Ax)) - ((Cz - Az) * (Bx - Ax));
            double C = ((Bx - Ax) * (Cy - Ay)) - ((Cx - Ax) * (By - Ay));
            // D places the plane through point A. In the example it is 0, so z at (0.5, 0.5) is
            // −(−0.5)/1 = 0.5.
            double D = -1.0d * (A * Ax + B * Ay + C * Az);

            //At this point, A, B, C, D are determined.

            double zPosition = -1.0d * (A * xPosition + B * yPosition + D) / C;

            //The clip the zposition back to the maximum in/min out
            double minZ = Az;
            // Clamping holds the result within the three z values: in the example (2, 0) gives 2,
            // which is clamped to 1. If C is 0 because the points line up in x/y, the division
            // yields an infinity that clamps to an end of the range, or NaN, which no comparison
            // catches and which is returned.
            if (Bz < minZ) minZ = Bz;
            if (Cz < minZ) minZ = Cz;
            double maxZ = Az;
            if (Bz > maxZ) maxZ = Bz;
            if (Cz > maxZ) maxZ = Cz;
            if (zPosition < minZ) return minZ;
            if (zPosition > maxZ) return maxZ;
            return zPosition;
        }

        /// <summary>
        /// Same plane interpolation and clamping as
        /// GivenThreeXYZPointsDefiningAPlaneWhatIsZGivenXY, with the range taken through Math.Min
        /// and Math.Max.
        /// </summary>
        public static double FindZGivenXY(
            double Ax, double Ay, double Az,
            double Bx, double By, double Bz,
            double Cx, double Cy, double Cz,
            double xPosition,
            double yPosition)
        {
            //We need to know the coefficients A, B, C and D of the plane (since it is not horizontal) with the three points in.
            //The equation is Ax+By+Cz+D=0 where z is the unknown.
            //We know three points in the plane, each one will have three positions, call the three points the (x,y,z) points.
            //Naming the values in each group of three, they become
            // (xa, ya, za)
            // (xb, yb, zb) 
            // (xc, yc, zc)
            //Now, we can work out what A, B and C are by the three equations:
            // A*xa+B*ya+C*za+D=0
            // A*xb+B*yb+C*zb+D=0
            // A*xc+B*yc+C*zc+D=0

            double A = ((By - Ay) * (Cz - Az)) - ((Cy - Ay) * (Bz - Az));
            double B = ((Bz - Az) * (Cx - Ax)) - ((Cz - Az) * (Bx - Ax));
            double C = ((Bx - Ax) * (Cy - Ay)) - ((Cx - Ax) * (By - Ay));
            double D = -1.0d * (A * Ax + B * Ay + C * Az);

            //At this point, A, B, C, D are determined.

            double zPosition = -1.0d * (A * xPosition + B * yPosition + D) / C;

            //The clip the zposition back to the maximum in/min out
            double minZ = Math.Min(Az, Math.Min(Bz, Cz));
            double maxZ = Math.Max(Az, Math.Max(Bz, Cz));
            if (zPosition < minZ) return minZ;
            if (zPosition > maxZ) return maxZ;
            return zPosition;
        }

        //Header
        public int Version { get; set; }
        /// <summary>
        /// Shape type from the file header. The writers also emit it into bytes 32 to 35.
        /// </summary>
        public ShapeType ShapeType { get; set; }
        /// <summary>
        /// Header bounding box. SetBytes reads it, GenerateXYMaxMinBasedOffGPSPoints sets it, and
        /// each writer resets and recomputes it.
        /// </summary>
        public double XminGPS { get; set; }
        public double YminGPS { get; set; }
        public double XmaxGPS { get; set; }
        public double YmaxGPS { get; set; }


        /// <summary>
        /// Parses the .shp header and walks the records, appending Null, Point and Polygon records
        /// to Records. Records of every other type are stepped over by their length and not kept.
        /// </summary>
        public SetBytesResult SetBytes(ref byte[] Bytes)
        {
            SetBytesResult retval = new SetBytesResult();
            // Input of 100 bytes or fewer, the size of a bare header, throws rather than returning
            // a failed result.
            if (Bytes.Count() > 100)
            {
                // The file code is big-endian and must be 9994. A wrong code returns Success
                // false, and nothing is read or appended.
                if (ShapeFileUtilityFunctions.swapEndianness(BitConverter.ToInt32(Bytes, 0)) != 9994)
                {
                    retval.Success = false;
                    retval.Errors.Add("Invalid File Code");
                }
                else
                {
                    //Get the file length from Byte 24 into a 4 byte int. Remember to reverse endian on this one.
                    int FilelengthIntSHX = BitConverter.ToInt32(Bytes, 24);

                    // The header stores the length big-endian in 16-bit words, so it is
                    // byte-swapped here and doubled to bytes when the walk is bounded below.
                    FileLength = ShapeFileUtilityFunctions.swapEndianness(FilelengthIntSHX);

                    //Get the Version from Byte 28 into a 4 byte int, no need to reverse endian since it's little endian
                    Version = BitConverter.ToInt32(Bytes, 28);

                    //Get the ShapeType from Byte 32 into a 4 byte int
                    ShapeType = (ShapeType)BitConverter.ToInt32(Bytes, 32);

                    //Get the XMin, YMin, XMax, and YMax

                    XminGPS = BitConverter.ToDouble(Bytes, 36);
                    YminGPS = BitConverter.ToDouble(Bytes, 44);
                    XmaxGPS = BitConverter.ToDouble(Bytes, 52);
                    YmaxGPS = BitConverter.ToDouble(Bytes, 60);
                    // The Z and M ranges are kept only for writing back out.
                    _Zmin = BitConverter.ToDouble(Bytes, 68);
                    _Zmax = BitConverter.ToDouble(Bytes, 76);
                    _Mmin = BitConverter.ToDouble(Bytes, 84);
                    _Mmax = BitConverter.ToDouble(Bytes, 92);

                    //Loop through all the records and add them to the list
                    int PosInHeader = 100;
                    // The walk stops at the smaller of the declared length in bytes and the real
                    // array length. A header that claims too much is cut to the data present, and
                    // one that claims less stops early.
                    long EndOfRecords = Math.Min((long)FileLength * 2, Bytes.Length);
                    // Records begin at byte 100. Each record starts with an 8-byte big-endian
                    // header: record number, then content length in words.
                    while (PosInHeader + 2 < EndOfRecords)
                    {
                        // The 8-byte header plus the 4-byte shape type must fit before anything is
                        // read.
                        if ((long)PosInHeader + 12 > Bytes.Length)
                        {
                            throw new Exception("Record header at CurrentIndex (which is " + PosInHeader.ToString() + ") extends past the end of the file, which is " + Bytes.Length.ToString() + " bytes long.");
                        }

                        //Each header is 8 bytes. (big-endian) Bytes 1-4 are the RecordNumber, 5-8 are the Content length in 16 bit words)
                        int RecordLength = ShapeFileUtilityFunctions.swapEndianness(BitConverter.ToInt32(Bytes, (PosInHeader + 4)));

                        // A zero length is accepted here, and the position then still advances by
                        // the 8-byte header.
                        if (RecordLength < 0)
                        {
                            throw new Exception("Content length on reading at CurrentIndex+4 (which is " + PosInHeader.ToString() + ") is not positive. It is " + RecordLength.ToString());
                        }

                        // The next record starts after the 8-byte header plus the content length
                        // in bytes. For example, a point record at 100 with content length 10
                        // words ends at 100 + 8 + 20 = 128.
                        long NextPosInHeader = (long)PosInHeader + 8 + ((long)RecordLength * 2);
                        if (NextPosInHeader > Bytes.Length)
                        {
                            throw new Exception("Content length on reading at CurrentIndex+4 (which is " + PosInHeader.ToString() + ") is " + RecordLength.ToString() + ", which extends past the end of the file.");
                        }
                        // Each record's own type is read from its first content bytes, so the
                        // records' types can differ from the header's shape type.
                        ShapeType Type = (ShapeType)BitConverter.ToInt32(Bytes, PosInHeader + 8);
                        // Each record type parses itself from the record start position. Only
                        // Null, Point and Polygon produce objects.
                        switch (Type)
                        {
                            case CropRecordsPCL.GIS.ShapeType.Null:
                                NullShapeRecord NullRecord = new NullShapeRecord();
                                NullRecord.SetBytes(ref Bytes, PosInHeader);
                                Records.Add(NullRecord);
                                break;
                            case CropRecordsPCL.GIS.ShapeType.Point:
                                PointRecord PointRecord = new PointRecord();
                                PointRecord.SetBytes(ref Bytes, PosInHeader);
                                Records.Add(PointRecord);
                                break;
                            case CropRecordsPCL.GIS.ShapeType.PolyLine:
                                break;
                            case CropRecordsPCL.GIS.ShapeType.Polygon:
                                PolygonRecord PolyRecord = new PolygonRecord();
                                PolyRecord.SetBytes(ref Bytes, PosInHeader);
                                Records.Add(PolyRecord);
                                break;
                            case CropRecordsPCL.GIS.ShapeType.MultiPoint:
                                break;
                            case CropRecordsPCL.GIS.ShapeType.PointZ:
                                break;
                            case CropRecordsPCL.GIS.ShapeType.PolyLineZ:
                                break;
                            case CropRecordsPCL.GIS.ShapeType.MultiPointZ:
                                break;
                            case CropRecordsPCL.GIS.ShapeType.PointM:
                                break;
                            case CropRecordsPCL.GIS.ShapeType.PolyLineM:
                                break;
                            case CropRecordsPCL.GIS.ShapeType.PolygonM:
                                break;
                            case CropRecordsPCL.GIS.ShapeType.MultiPointM:
                                break;
                            case CropRecordsPCL.GIS.ShapeType.MultiPatch:
                                break;
                            default:
                                break;
                        }

                        // Advances past the record whether or not it was kept, so unsupported
                        // types do not break the walk.
                        PosInHeader = (int)NextPosInHeader;
                    }

                    // Success is reported once the walk ends, even when some record types were
                    // skipped.
                    retval.Success = true;
                }
            }
            else
            {
                // NotAValidShapeFile is the message thrown for input of 100 bytes or fewer.
                throw new Exception(NotAValidShapeFile);
            }
            return retval;
        }



        /// <summary>
        /// Sets the .peldanex_vaf file, a special file that we supply in our applications that gives
        /// best practice defaults for various functions. 
        /// </summary>
        /// <param name="text"></param>
        public void SetGKVAF(string text)
        {
            // Null or empty text leaves the current CR_PELDANEX_VAF unchanged.
            if (string.IsNullOrEmpty(text)) { return; }
            CR_PELDANEX_VAF = new CR_PELDANEX_VAF(text);
        }

        /// <summary>
        /// Loads the DBF bytes into the existing attribute table object; whether earlier columns or
        /// rows survive depends on CR_DBF.Load.
        /// </summary>
        public void SetDBF(ref byte[] bytes)
        {
            CR_DBF.Load(bytes);
        }

        /// <summary>
        /// Keeps a running WKT of all rings processed so far through server-side PostGIS calls. A
        /// ring already contained in that area is subtracted and reported as a hole; any other ring
        /// is unioned in. The first item of the result is true only when the ring was subtracted.
        /// </summary>
        public async Task<(bool ThisRingWasUnioned, string summedWKT)> DoesThisRingPreviouslyIntersectAnyOtherRingsAlreadyProcessedAndSoShouldBeRecordedAntiClockwiseAsAHole(IList<Polygon> polygons, string summedWKT, int ringNumber, MELLAREXServerConnection serverConnection)
        {
            /*
             * If this ring intersects any other already processed ring, then it should be regarded as a Hole.
             */
            string thisRingWKT = SimpleWKT.GetWKT(polygons[ringNumber]);
            // Ring 0 starts the running area with its own WKT and is never a hole, and no server
            // call is made for it.
            if (ringNumber == 0) return (false, thisRingWKT);
            var pg = new PostGIS(serverConnection);
            // The check is made against the union of earlier rings, so the order rings arrive in
            // decides which are holes. The caller sorts rings by descending area first.
            if (await pg.ST_Contains(summedWKT, thisRingWKT).ConfigureAwait(false))
            {
                //Then Difference it out:
                summedWKT = await pg.ST_Difference(summedWKT, thisRingWKT).ConfigureAwait(false);
                return (true, summedWKT);
            }
            else
            {
                // A ring that is not wholly inside the running area, even one that only overlaps
                // it, is added to it and written as an outer ring.
                summedWKT = await pg.ST_Union(summedWKT, thisRingWKT).ConfigureAwait(false);
                return (false, summedWKT);
            }
        }

        /// <summary>
        /// Midpoint of the header bounding box, with latitude from the Y pair. For example, X
        /// 10..12 and Y 50..54 give (lat 52, lon 11).
        /// </summary>
        public CRLatLon CenterPoint()
        {
            return new CRLatLon((YmaxGPS + YminGPS) / 2.0d, (XmaxGPS + XminGPS) / 2.0d);
        }


        /// <summary>
        /// This is the WGS1984 projection, but without the authority added to the end. Leaving it off makes it 
        /// easier to read by C++ and in ESRI systems.
        /// </summary>
        /// <returns></returns>
        public string exportWGS1984Projection()
        {
            // This is WGS1984 Projection. There is an alternative, but this is the best I can find: 
            //https://spatialreference.org/ref/epsg/wgs-84/prettywkt/
            string newStr = @"GEOGCS[""GCS_WGS_1984"",DATUM[""D_WGS_1984"", SPHEROID[""WGS_1984"",6378137.0,298.257223563]],PRIMEM[""Greenwich"",0.0],UNIT[""Degree"",0.0174532925199433]]";
            return newStr;
        }


        /// <summary>
        /// Builds .shp and .shx bytes for a single polygon record plus the WGS84 .prj text. With no
        /// polygons the boundary ring is written; otherwise every polygon's first LineString
        /// becomes a ring, with holes found through the server.
        /// </summary>
        public async Task<GetBytesResult> GetPolygonTypeOfShapefileBytes(MELLAREXServerConnection serverConnection)
        {
            GetBytesResult retval = new GetBytesResult();
            // The projection is always the fixed WGS84 text, whatever coordinates the rings hold.
            retval.shapefileProjection = exportWGS1984Projection();

            int FileLengthSHPHeader = 100;
            int FileLengthSHXHeader = 100;

            // Boundary path: the boundary points are written as one part of one polygon record,
            // and the method returns early. The boundary must be non-null here.
            if (polygons.Count() == 0)
            {
                // Was originally designed for loading the submitted Convex Hull of the Dyanmic Map Download. No longer used, but 
                // backwards compatible and might be used in the future, so it has been kept in the code. 
                FileLengthSHPHeader = FileLengthSHPHeader + ((boundary.Count + 1) * 8 * 2) - 4;  // 8 bytes per point, 2 times for bytes to words. -4 because record index is not included. 
                // The .shx holds the 100-byte header plus one 8-byte index entry, since only one
                // record is written.
                FileLengthSHXHeader = FileLengthSHXHeader + 8;
                int RecordIndexSHX = 100;

                int runningCounterOfBytesWrittenUpToBBoxInSHPFile = 0;  // Bytes of all points written so far
                int RecordIndexSHP = 112;
                int RecordIndexSHPHeader = RecordIndexSHP;  // Set to the bbox
                // For Polygon and PolyLine, the record's 4-byte shape type is followed by a
                // 32-byte box, a 4-byte part count and a 4-byte point count (44 bytes from record
                // start), and the points are written after that.
                if (ShapeType == ShapeType.Polygon || ShapeType == ShapeType.PolyLine)
                {
                    int LengthOfHeaderSection = 44;
                    RecordIndexSHP = RecordIndexSHP + LengthOfHeaderSection;
                    FileLengthSHPHeader = FileLengthSHPHeader + LengthOfHeaderSection;
                }

                // Arrays are zero-filled, so header bytes 4 to 23, which are never written, stay
                // zero.
                retval.shpbytes = new byte[FileLengthSHPHeader];
                retval.shxbytes = new byte[FileLengthSHXHeader];

                // File Code
                Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(9994)), 0, retval.shpbytes, 0, 4);
                // File Length
                Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(FileLengthSHPHeader / 2)), 0, retval.shpbytes, 24, 4);
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": File Length being written to .shp file is " + FileLengthSHPHeader.ToString() + ".");

                // Version
                Version = 1000;
                Array.Copy(BitConverter.GetBytes(Version), 0, retval.shpbytes, 28, 4);
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": File Version is " + Version + ".");

                // Shape Type
                Array.Copy(BitConverter.GetBytes((int)ShapeType), 0, retval.shpbytes, 32, 4);
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Shape Type is " + (int)ShapeType + ".");

                // Extremes are reset so the first point written replaces them. Z is never updated
                // in this path, so it falls back to 0 further down.
                XminGPS = double.MaxValue;
                XmaxGPS = double.MinValue;
                YminGPS = double.MaxValue;
                YmaxGPS = double.MinValue;
                _Zmin = double.MaxValue;
                _Zmax = double.MinValue;

                // Boundary points are written from last to first, reversing the ring's stored
                // orientation, longitude then latitude as little-endian doubles.
                for (int index = boundary.Count - 1; index >= 0; index--)
                {
                    // Longitude
                    Array.Copy(BitConverter.GetBytes(boundary[index].x), 0, retval.shpbytes, RecordIndexSHP, 8);
                    RecordIndexSHP += 8;
                    runningCounterOfBytesWrittenUpToBBoxInSHPFile += 8;
                    // Latitude
                    Array.Copy(BitConverter.GetBytes(boundary[index].y), 0, retval.shpbytes, RecordIndexSHP, 8);
                    RecordIndexSHP += 8;
                    runningCounterOfBytesWrittenUpToBBoxInSHPFile += 8;

                    // Need to recalculate the bounding box as I go
                    if (boundary[index].x > XmaxGPS) { XmaxGPS = boundary[index].x; }
                    if (boundary[index].x < XminGPS) { XminGPS = boundary[index].x; }
                    if (boundary[index].y > YmaxGPS) { YmaxGPS = boundary[index].y; }
                    if (boundary[index].y < YminGPS) { YminGPS = boundary[index].y; }
                }

                // We can now write to the bbox section of shapefile header. 
                Array.Copy(BitConverter.GetBytes(XminGPS), 0, retval.shpbytes, RecordIndexSHPHeader, 8);
                Array.Copy(BitConverter.GetBytes(YminGPS), 0, retval.shpbytes, RecordIndexSHPHeader + 8, 8);
                Array.Copy(BitConverter.GetBytes(XmaxGPS), 0, retval.shpbytes, RecordIndexSHPHeader + 16, 8);
                Array.Copy(BitConverter.GetBytes(YmaxGPS), 0, retval.shpbytes, RecordIndexSHPHeader + 24, 8);
                // Number of Parts
                Array.Copy(BitConverter.GetBytes(1), 0, retval.shpbytes, RecordIndexSHPHeader + 32, 4);
                // Number of Points
                Array.Copy(BitConverter.GetBytes(runningCounterOfBytesWrittenUpToBBoxInSHPFile / 16), 0, retval.shpbytes, RecordIndexSHPHeader + 36, 4);
                // Start SHX Index at Part
                Array.Copy(BitConverter.GetBytes(0), 0, retval.shpbytes, RecordIndexSHPHeader + 40, 4);

                //4 bytes of record number - not included originally in polygon mapping. 

                //SHX File header
                Array.Copy(BitConverter.GetBytes(100), 0, retval.shxbytes, RecordIndexSHX, 4);
                RecordIndexSHX += 4;
                Array.Copy(BitConverter.GetBytes(runningCounterOfBytesWrittenUpToBBoxInSHPFile), 0, retval.shxbytes, RecordIndexSHX, 4);  // File Length of the Content Payload in SHX. Should equal the file length of the SHP, in 16-bit words.
                // No Z values are collected, so untouched sentinels are written out as 0.
                if (_Zmin == Double.MaxValue) { _Zmin = 0; }
                if (_Zmax == Double.MinValue) { _Zmax = 0; }
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": XMinGPS is " + XminGPS + ".");
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": XMaxGPS is " + XmaxGPS + ".");
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": YMinGPS is " + YminGPS + ".");
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": YMaxGPS is " + YmaxGPS + ".");
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": ZMinGPS is " + _Zmin + ".");
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": ZMaxGPS is " + _Zmax + ".");

                // The same box recomputed from the points goes into the file header as well as the
                // record.
                Array.Copy(BitConverter.GetBytes(XminGPS), 0, retval.shpbytes, 36, 8);
                Array.Copy(BitConverter.GetBytes(YminGPS), 0, retval.shpbytes, 44, 8);
                Array.Copy(BitConverter.GetBytes(XmaxGPS), 0, retval.shpbytes, 52, 8);
                Array.Copy(BitConverter.GetBytes(YmaxGPS), 0, retval.shpbytes, 60, 8);
                Array.Copy(BitConverter.GetBytes(_Zmin), 0, retval.shpbytes, 68, 8);
                Array.Copy(BitConverter.GetBytes(_Zmax), 0, retval.shpbytes, 76, 8);
                Array.Copy(BitConverter.GetBytes(_Mmin), 0, retval.shpbytes, 84, 8);
                Array.Copy(BitConverter.GetBytes(_Mmax), 0, retval.shpbytes, 92, 8);
                //M range

                //Shape Section reads
                // Record Number (for very first record, will always be 1; counting starts at 1
                byte[] bIndexBoundary = BitConverter.GetBytes(1);
                // Record numbers are 1-based and stored big-endian, which is why the little-endian
                // bytes are reversed.
                Array.Copy(new byte[] { bIndexBoundary[3], bIndexBoundary[2], bIndexBoundary[1], bIndexBoundary[0] }, 0, retval.shpbytes, 100, 4);

                // Content Length Must be in 16 bit Words, not bytes. 
                byte[] bLengthBoundary = BitConverter.GetBytes((runningCounterOfBytesWrittenUpToBBoxInSHPFile / 2) + 24);
                Array.Copy(new byte[] { bLengthBoundary[3], bLengthBoundary[2], bLengthBoundary[1], bLengthBoundary[0] }, 0, retval.shpbytes, 104, 4);
                // Record Shape Type
                Array.Copy(BitConverter.GetBytes(5), 0, retval.shpbytes, 108, 4);

                // Fill the rest of the shx index file in
                Array.Copy(retval.shpbytes, 0, retval.shxbytes, 0, 100);
                // The .shx reuses the .shp header and changes only its own file length in words.
                Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(FileLengthSHXHeader / 2)), 0, retval.shxbytes, 24, 4);
                // 50 is the record's offset in 16-bit words, that is byte 100, where the only
                // record starts. It is stored big-endian like the record header values.
                byte[] shxbIndexBoundary = BitConverter.GetBytes(50);
                Array.Copy(new byte[] { shxbIndexBoundary[3], shxbIndexBoundary[2], shxbIndexBoundary[1], shxbIndexBoundary[0] }, 0, retval.shxbytes, 100, 4);
                Array.Copy(new byte[] { bLengthBoundary[3], bLengthBoundary[2], bLengthBoundary[1], bLengthBoundary[0] }, 0, retval.shxbytes, 104, 4);

                return retval;
            }


            // Polygon path: every polygon becomes one ring (part) of a single record, and the
            // total point count feeds the size of the byte array.
            int TotalNumberOfPoints = 0;
            foreach (Polygon p in polygons)
            {
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": File Length of Shape in Bytes 1 is " + FileLengthSHPHeader.ToString() + ".");
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": This polygon has " + p.LineStrings.ElementAt(0).Count + " points in it.");
                // Each point takes 16 bytes, two doubles, and only the first LineString of each
                // polygon is counted or written.
                FileLengthSHPHeader = FileLengthSHPHeader + (p.LineStrings.ElementAt(0).Count * 8 * 2);  // 8 bytes per point, 2 times for bytes to words
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": File Length of Shape in Bytes 2 is " + FileLengthSHPHeader.ToString() + ".");
                TotalNumberOfPoints += p.LineStrings.ElementAt(0).Count;
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": File Length of Shape in Bytes 3 is " + FileLengthSHPHeader.ToString() + ".");
            }
            // Adds the record's 44-byte fixed section plus one 4-byte part-index entry per ring to
            // the .shp size.
            if (ShapeType == ShapeType.Polygon || ShapeType == ShapeType.PolyLine)
            {
                int LengthOfHeaderSection = 44;
                FileLengthSHPHeader += LengthOfHeaderSection;
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": File Length of Shape in Bytes 4 is " + FileLengthSHPHeader.ToString() + ".");
                // For Polygons and Polylines Total Number of Parts
                FileLengthSHPHeader = FileLengthSHPHeader + 4 + 4;

                // For Polygons and Polylines Part array Number of Parts x 4.
                if (polygons.Count() > 0)
                {
                    int NumberOfPolygons = polygons.Count();
                    FileLengthSHPHeader = FileLengthSHPHeader + (4 * NumberOfPolygons);
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": File Length of Shape in Bytes 5 is " + FileLengthSHPHeader.ToString() + ".");
                }
            }

            // The .shx holds the header plus a single 8-byte entry, because all rings share one
            // record.
            int currentRecordStartSHX = 100;
            int LengthOfThisRecord = 0;

            // Points and part indexes are placed after the record header (8), the shape type (4)
            // and the 32-byte box, which is filled once all points are known.
            int currentRecordStartSHP = 100 + 8 + 4 + 32;  // Set to after the bbox
            int currentRecordStartSHPHeader = 100 + 8 + 4;  // Set to before the bbox
            FileLengthSHXHeader = 100 + 8;


            retval.shpbytes = new byte[FileLengthSHPHeader];
            retval.shxbytes = new byte[FileLengthSHXHeader];

            // File Code
            Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(9994)), 0, retval.shpbytes, 0, 4);
            // File Length
            Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(FileLengthSHPHeader / 2)), 0, retval.shpbytes, 24, 4);
            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": File Length being written to .shp file is " + FileLengthSHPHeader.ToString() + ".");

            // Version
            Version = 1000;
            Array.Copy(BitConverter.GetBytes(Version), 0, retval.shpbytes, 28, 4);
            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": File Version is " + Version + ".");

            // Shape Type
            Array.Copy(BitConverter.GetBytes((int)ShapeType), 0, retval.shpbytes, 32, 4);
            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Shape Type is " + (int)ShapeType + ".");

            /*
             * In the shapefile, there comes the Parts and Numrings.
             * These must be in a specific order:
             * The outside ring is in clockwise order (anticlockwise for shxfiles for some reason. )
             * The hole in the ring is in the reverse order (clockwise for shxfiles for some reason.)
             */

            XminGPS = double.MaxValue;
            // Extremes are reset so the ring points written below rebuild the header box from
            // scratch.
            XmaxGPS = double.MinValue;
            YminGPS = double.MaxValue;
            YmaxGPS = double.MinValue;
            _Zmin = double.MaxValue;
            _Zmax = double.MinValue;
            // Number of Polygons

            Array.Copy(BitConverter.GetBytes(polygons.Count()), 0, retval.shpbytes, currentRecordStartSHP, 4);
            // The part count and the total point count sit right after the box, and the part-index
            // array follows them.
            currentRecordStartSHP += 4;

            // Number of Points
            Array.Copy(BitConverter.GetBytes(TotalNumberOfPoints), 0, retval.shpbytes, currentRecordStartSHP, 4);
            currentRecordStartSHP += 4;

            // The part-index array gets one 4-byte slot per ring, and points start right after it.
            int currentRecordRingAddress = currentRecordStartSHP;
            currentRecordStartSHP = currentRecordStartSHP + (4 * polygons.Count());

            // ringNumber selects the ring sent to the hole check. numPointsWrittenSoFarToFile
            // gives each ring its starting point index.
            int ringNumber = 0;
            int numPointsWrittenSoFarToFile = 0;

            /*
             * To correct for the potential for a user to select the hole first, and the shapefile then having a polygon
             * within it's own hole, sort the polygons by size. 
             */
            var newPolygons = new List<Polygon>();
            // Insertion sort by descending absolute area, so larger rings reach the hole check
            // before smaller rings that may lie inside them.
            newPolygons.Add(polygons[0]);
            for (int rg = 1; rg < polygons.Count; rg++)
            {
                Polygon thisP = polygons[rg];
                var thisSize = Math.Abs(thisP.Area);
                var added = false;
                for (int Xs = 0; Xs < newPolygons.Count; Xs++)
                {
                    Polygon thisNewP = newPolygons[Xs];
                    // A ring is inserted before the first ring with a smaller area, and ties go
                    // after. For areas 5, 9 and 2 the order is 9, 5, 2.
                    if (!added && thisSize > Math.Abs(thisNewP.Area))
                    {
                        newPolygons.Insert(Xs, thisP);
                        added = true;
                    }
                }
                if (!added)
                {
                    newPolygons.Add(thisP);
                }
            }
            // The polygons field itself is replaced, so callers see the sorted order after this
            // method runs.
            polygons = newPolygons;

            // Running union WKT passed from one ring to the next. It is seeded by ring 0.
            var thisWKT = string.Empty;
            foreach (Polygon p in polygons)
            {
                double _ThisPolygonXminGPS = double.MaxValue;
                double _ThisPolygonXmaxGPS = double.MinValue;
                double _ThisPolygonYminGPS = double.MaxValue;
                double _ThisPolygonYmaxGPS = double.MinValue;
                // Number of Points in this ring

                byte[] cIndex = BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(numPointsWrittenSoFarToFile));
                // Each ring's part entry is the number of points written before it, the zero-based
                // index of its first point. Rings of 5 and 4 points get entries 0 and 5.
                Array.Copy(new byte[] { cIndex[3], cIndex[2], cIndex[1], cIndex[0] }, 0, retval.shpbytes, currentRecordRingAddress, 4);

                var thisRingShouldBeRecordedAntiClockwiseBecauseItIsAHole = false;
                // One server round trip per ring after the first. It decides whether this ring is
                // a hole, and the result must be awaited before the ring's orientation is chosen.
                var results = await DoesThisRingPreviouslyIntersectAnyOtherRingsAlreadyProcessedAndSoShouldBeRecordedAntiClockwiseAsAHole(polygons,
                    thisWKT, ringNumber, serverConnection).ConfigureAwait(false);
                thisRingShouldBeRecordedAntiClockwiseBecauseItIsAHole = results.ThisRingWasUnioned;
                thisWKT = results.summedWKT;


                // Advances to the next ring's hole check and to the next part-index slot.
                ringNumber++;
                currentRecordRingAddress += 4;



                // Record the Polygons

                // From https://www.esri.com/content/dam/esrisites/sitecore-archive/Files/Pdfs/library/whitepapers/pdfs/shapefile.pdf
                // The Polygon has One or more rings. A ring is a connected sequence of four or more points that form a closed,
                // non-self-intersecting loop. A polygon may contain multiple outer rings. The order of vertices or orientation
                // for a ring indicates which side of the ring is the interior of the polygon. The neighborhood to the right of
                // an observer walking along the ring in vertex order is the interior of the polygon. Vertices of rings defining
                // holes in polygons are in a counterclockwise direction. Vertices for a single, ringed polygon are, therefore,
                // always in clockwise order. The rings of a polygon are referred to as its parts. (Unioning two concentric squares
                // with the inner square one unit smaller on each side)

                var ThisRingHasBeenDrivenClockwise = false;
                // A positive signed area means the ring's stored order is clockwise in x-right,
                // y-up coordinates.
                var area = CalcAreaOfPolygonAssuming2DPlanarXYSurface(p);
                if (area > 0)
                {
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Shapefile Polygon CLOCKWISE PositiveArea of " + area);
                    ThisRingHasBeenDrivenClockwise = true;
                }
                else
                {
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Shapefile Polygon ANTICLOCKWISE NegativeArea of " + area);
                    ThisRingHasBeenDrivenClockwise = false;
                }
                // Points are written in stored order when an outer ring is already clockwise or a
                // hole is already anticlockwise, and reversed otherwise. The result is that outer
                // rings run clockwise and holes anticlockwise.
                if ((thisRingShouldBeRecordedAntiClockwiseBecauseItIsAHole == true && ThisRingHasBeenDrivenClockwise == false) ||
                    (thisRingShouldBeRecordedAntiClockwiseBecauseItIsAHole == false && ThisRingHasBeenDrivenClockwise == true))
                {
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": ThisRingHasBeenDrivenClockwise = " + ThisRingHasBeenDrivenClockwise + ". ThisRingShouldBeRecordedAntiClockwiseBecauseItIsAHole = " + thisRingShouldBeRecordedAntiClockwiseBecauseItIsAHole + ". Ring " + (ringNumber - 1) + " is Not being reversed.");
                    int numPointsInLineString = 0;
                    // Stored order: longitude then latitude per point as little-endian doubles,
                    // with the header box widened as each point is written.
                    for (int pointNumber = 0; pointNumber < p.LineStrings.ElementAt(0).Count; pointNumber++)
                    {
                        // Longitude
                        Array.Copy(BitConverter.GetBytes(p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude), 0, retval.shpbytes, currentRecordStartSHP, 8);
                        currentRecordStartSHP += 8;
                        LengthOfThisRecord += 8;
                        // Latitude
                        Array.Copy(BitConverter.GetBytes(p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude), 0, retval.shpbytes, currentRecordStartSHP, 8);
                        currentRecordStartSHP += 8;
                        LengthOfThisRecord += 8;
                        numPointsInLineString++;

                        // Need to recalculate the bounding box as I go
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude > XmaxGPS) { XmaxGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude < XminGPS) { XminGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude > YmaxGPS) { YmaxGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude < YminGPS) { YminGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude > _ThisPolygonXminGPS) { _ThisPolygonXminGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude < _ThisPolygonXmaxGPS) { _ThisPolygonXmaxGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude > _ThisPolygonYminGPS) { _ThisPolygonYminGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude < _ThisPolygonYmaxGPS) { _ThisPolygonYmaxGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude; }
                        // Counts points across all rings, which gives the next ring's start index.
                        numPointsWrittenSoFarToFile++;
                    }
                }
                else if ((thisRingShouldBeRecordedAntiClockwiseBecauseItIsAHole == true && ThisRingHasBeenDrivenClockwise == true) ||
                    (thisRingShouldBeRecordedAntiClockwiseBecauseItIsAHole == false && ThisRingHasBeenDrivenClockwise == false))
                {
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": ThisRingHasBeenDrivenClockwise = " + ThisRingHasBeenDrivenClockwise + ". ThisRingShouldBeRecordedAntiClockwiseBecauseItIsAHole = " + thisRingShouldBeRecordedAntiClockwiseBecauseItIsAHole + ". Ring " + (ringNumber - 1) + " is being reversed.");
                    int numPointsInLineString = 0;
                    // Reversed order walks the LineString from its last point to its first,
                    // writing the same longitude/latitude pairs.
                    for (int pointNumber = p.LineStrings.ElementAt(0).Count - 1; pointNumber >= 0; pointNumber--)
                    {
                        // Longitude
                        Array.Copy(BitConverter.GetBytes(p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude), 0, retval.shpbytes, currentRecordStartSHP, 8);
                        currentRecordStartSHP += 8;
                        LengthOfThisRecord += 8;
                        // Latitude
                        Array.Copy(BitConverter.GetBytes(p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude), 0, retval.shpbytes, currentRecordStartSHP, 8);
                        currentRecordStartSHP += 8;
                        LengthOfThisRecord += 8;
                        numPointsInLineString++;

                        // Need to recalculate the bounding box as I go
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude > XmaxGPS) { XmaxGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude < XminGPS) { XminGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude > YmaxGPS) { YmaxGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude < YminGPS) { YminGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude > _ThisPolygonXminGPS) { _ThisPolygonXminGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude < _ThisPolygonXmaxGPS) { _ThisPolygonXmaxGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Longitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude > _ThisPolygonYminGPS) { _ThisPolygonYminGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude; }
                        if (p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude < _ThisPolygonYmaxGPS) { _ThisPolygonYmaxGPS = p.LineStrings.ElementAt(0).ElementAt(pointNumber).Latitude; }
                        numPointsWrittenSoFarToFile++;
                    }
                }
                else
                {
                    throw new Exception("undetermined state.");
                }
            }

            // We can now write to the bbox section of shapefile header. 
            Array.Copy(BitConverter.GetBytes(XminGPS), 0, retval.shpbytes, currentRecordStartSHPHeader, 8);
            // The record's box is written once after all rings, covering every ring's points.
            Array.Copy(BitConverter.GetBytes(YminGPS), 0, retval.shpbytes, currentRecordStartSHPHeader + 8, 8);
            Array.Copy(BitConverter.GetBytes(XmaxGPS), 0, retval.shpbytes, currentRecordStartSHPHeader + 16, 8);
            Array.Copy(BitConverter.GetBytes(YmaxGPS), 0, retval.shpbytes, currentRecordStartSHPHeader + 24, 8);

            // First 4 bytes - these are written directly to file, because we are using the GDO2.0 convention which is index, length, not length, index. 
            Array.Copy(BitConverter.GetBytes(100), 0, retval.shxbytes, currentRecordStartSHX, 4);
            currentRecordStartSHX += 4;
            Array.Copy(BitConverter.GetBytes(LengthOfThisRecord), 0, retval.shxbytes, currentRecordStartSHX, 4);  // File Length of the Content Payload in SHX. Should equal the file length of the SHP, in 16-bit words.

            // No Z values are collected in this path, so 0 is written for both.
            if (_Zmin == Double.MaxValue) { _Zmin = 0; }
            if (_Zmax == Double.MinValue) { _Zmax = 0; }
            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": XMinGPS is " + XminGPS + ".");
            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": XMaxGPS is " + XmaxGPS + ".");
            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": YMinGPS is " + YminGPS + ".");
            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": YMaxGPS is " + YmaxGPS + ".");
            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": ZMinGPS is " + _Zmin + ".");
            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": ZMaxGPS is " + _Zmax + ".");

            // The file header box matches the record box computed above.
            Array.Copy(BitConverter.GetBytes(XminGPS), 0, retval.shpbytes, 36, 8);
            Array.Copy(BitConverter.GetBytes(YminGPS), 0, retval.shpbytes, 44, 8);
            Array.Copy(BitConverter.GetBytes(XmaxGPS), 0, retval.shpbytes, 52, 8);
            Array.Copy(BitConverter.GetBytes(YmaxGPS), 0, retval.shpbytes, 60, 8);
            Array.Copy(BitConverter.GetBytes(_Zmin), 0, retval.shpbytes, 68, 8);
            Array.Copy(BitConverter.GetBytes(_Zmax), 0, retval.shpbytes, 76, 8);
            Array.Copy(BitConverter.GetBytes(_Mmin), 0, retval.shpbytes, 84, 8);
            Array.Copy(BitConverter.GetBytes(_Mmax), 0, retval.shpbytes, 92, 8);
            //M range

            //Shape Section reads
            // Record Number (for very first record, will always be 1; counting starts at 1
            byte[] bIndex = BitConverter.GetBytes(1);
            // Single record, so the record number is 1, byte-reversed into big-endian.
            Array.Copy(new byte[] { bIndex[3], bIndex[2], bIndex[1], bIndex[0] }, 0, retval.shpbytes, 100, 4);

            int i = (numPointsWrittenSoFarToFile * 8);  // 8 bytes per point
            i = i + 16;  // Already recorded in this shapefile within the header is the minx, minY, maxx, maxy

            i = i + (polygons.Count * 4);  // 4 bytes for each polygon declaration of the # of points. 

            i = i + 4;  // List 1 List of Parts (Zero based array of where each ring starts)

            i = i + ((polygons.Count - 1) * -2);  // 2 bytes for each polygon after the first one already added. 

            // Content Length Must be in 16 bit Words, not bytes. 
            byte[] bLength = BitConverter.GetBytes(i);
            Array.Copy(new byte[] { bLength[3], bLength[2], bLength[1], bLength[0] }, 0, retval.shpbytes, 104, 4);
            // Record Shape Type
            Array.Copy(BitConverter.GetBytes(5), 0, retval.shpbytes, 108, 4);

            // Fill the rest of the shx index file in
            Array.Copy(retval.shpbytes, 0, retval.shxbytes, 0, 100);
            // The .shx copies the .shp header and overwrites only its file length.
            Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(FileLengthSHXHeader / 2)), 0, retval.shxbytes, 24, 4);
            byte[] shxbIndex = BitConverter.GetBytes(50);
            Array.Copy(new byte[] { shxbIndex[3], shxbIndex[2], shxbIndex[1], shxbIndex[0] }, 0, retval.shxbytes, 100, 4);
            Array.Copy(new byte[] { bLength[3], bLength[2], bLength[1], bLength[0] }, 0, retval.shxbytes, 104, 4);

            return retval;
        }

        /// <summary>
        /// Signed area by the shoelace variant Σ(x_i − x_(i−1))(y_i + y_(i−1))/2, with longitude as
        /// x and latitude as y, starting with the closing edge. For example,
        /// (0,0),(0,1),(1,1),(1,0) sums to 2 and gives area 1, positive for clockwise.
        /// </summary>
        private static double CalcAreaOfPolygonAssuming2DPlanarXYSurface(Polygon p)
        {
            int nPoints = p.LineStrings.ElementAt(0).Count;
            // The closing edge from the last point back to the first counts even if the ring
            // already repeats its first point, and then adds zero. A ring with no points throws
            // here.
            double area = (p.LineStrings.ElementAt(0).Coordinates.ElementAt(nPoints - 1).Longitude -
                p.LineStrings.ElementAt(0).Coordinates.ElementAt(0).Longitude) *
                (p.LineStrings.ElementAt(0).Coordinates.ElementAt(nPoints - 1).Latitude +
                    p.LineStrings.ElementAt(0).Coordinates.ElementAt(0).Latitude);

            for (int i = 1; i < nPoints; i++)
            {
                area += (p.LineStrings.ElementAt(0).Coordinates.ElementAt(i).Longitude -
                    p.LineStrings.ElementAt(0).Coordinates.ElementAt(i - 1).Longitude) *
                    (p.LineStrings.ElementAt(0).Coordinates.ElementAt(i).Latitude +
                        p.LineStrings.ElementAt(0).Coordinates.ElementAt(i - 1).Latitude);
            }
            // The result is in squared degrees and is used only for its sign and to rank rings by
            // size.
            return area / 2;
        }

        /// <summary>
        /// Serialises Records into .shp and .shx bytes: it sizes both arrays in 16-bit words, lets
        /// each record write itself, and records each one's offset and size in the .shx.
        /// </summary>
        public GetBytesResult GetBytes()
        {
            // Tally up an estimate of length by going through all records first
            GetBytesResult retVal = new GetBytesResult();


            // Add 100 for the actual shape file
            int LengthShpIndex = 50; // whole words
            // Both headers are 50 words (100 bytes). Each .shx entry adds 4 words (8 bytes).
            int LengthShx = 50; // whole words

            for (int rec = 0; rec < Records.Count(); rec++)
            {
                ShapeFileRecord r = Records[rec];

                // Each record refreshes its content length and takes a 1-based number before sizes
                // are summed, so the byte layout follows the current Records order.
                r.RefreshContentLength();
                r.RecordNumber = rec + 1;

                //Add in the 8 bytes for record indexes;
                LengthShpIndex = LengthShpIndex + r.ContentLength + 4;
                LengthShx += 4;
            }

            //Create a new byte array
            retVal.shpbytes = new byte[LengthShpIndex * 2];
            retVal.shxbytes = new byte[LengthShx * 2];

            //Main File Header

            // File Code
            Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(9994)), 0, retVal.shpbytes, 0, 4);
            // File Length
            Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(LengthShpIndex)), 0, retVal.shpbytes, 24, 4);
            // Version
            Array.Copy(BitConverter.GetBytes(Version), 0, retVal.shpbytes, 28, 4);
            // Shape Type
            Array.Copy(BitConverter.GetBytes((int)ShapeType), 0, retVal.shpbytes, 32, 4);

            /* Create Bounding Box */
            XminGPS = double.MaxValue;
            // The box is reset before the records are written, and this instance is passed to each
            // record's GetBytes. The header box written afterwards is whatever these properties
            // hold once every record is done.
            XmaxGPS = double.MinValue;
            YminGPS = double.MaxValue;
            YmaxGPS = double.MinValue;
            _Zmin = double.MaxValue;
            _Zmax = double.MinValue;


            // Records start at byte 100 in the .shp, and index entries start at byte 100 in the
            // .shx.
            int ByteFileIndex = 100;
            int SHXptr = 100;
            //Loop through and create Shape Headers and contents
            foreach (ShapeFileRecord shape in Records)
            {
                // The record writes its header and content at ByteFileIndex in the shared array.
                shape.GetBytes(ref retVal.shpbytes, ByteFileIndex, this);
                // Each .shx entry holds the record offset in words then its Size, both big-endian.
                // A record at byte 128 is stored as offset 64.
                Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(ByteFileIndex / 2)), 0, retVal.shxbytes, SHXptr, 4);
                Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(shape.Size)), 0, retVal.shxbytes, SHXptr + 4, 4);

                // Size is in words, so the byte position advances by twice it.
                ByteFileIndex += (2 * shape.Size);
                SHXptr += 8;

            }

            // Z sentinels still unchanged after all records are written as 0.
            if (_Zmin == Double.MaxValue) { _Zmin = 0; }
            if (_Zmax == Double.MinValue) { _Zmax = 0; }
            Array.Copy(BitConverter.GetBytes(XminGPS), 0, retVal.shpbytes, 36, 8);
            Array.Copy(BitConverter.GetBytes(YminGPS), 0, retVal.shpbytes, 44, 8);
            Array.Copy(BitConverter.GetBytes(XmaxGPS), 0, retVal.shpbytes, 52, 8);
            Array.Copy(BitConverter.GetBytes(YmaxGPS), 0, retVal.shpbytes, 60, 8);
            Array.Copy(BitConverter.GetBytes(_Zmin), 0, retVal.shpbytes, 68, 8);
            Array.Copy(BitConverter.GetBytes(_Zmax), 0, retVal.shpbytes, 76, 8);
            Array.Copy(BitConverter.GetBytes(_Mmin), 0, retVal.shpbytes, 84, 8);
            Array.Copy(BitConverter.GetBytes(_Mmax), 0, retVal.shpbytes, 92, 8);

            // The .shx header is a copy of the .shp header with only the file length changed.
            Array.Copy(retVal.shpbytes, 0, retVal.shxbytes, 0, 100);
            // File Length
            Array.Copy(BitConverter.GetBytes(ShapeFileUtilityFunctions.swapEndianness(LengthShx)), 0, retVal.shxbytes, 24, 4);


            return retVal;
        }

        /// <summary>
        /// Saves the .shp, .shx and .dbf, overwriting any existing files.
        /// </summary>
        public bool SaveToFile(ICRIO crio, FilePathApp shpFilePath)
        {
            return SaveToFile(crio, shpFilePath, true);
        }
        /// <summary>
        /// Companion paths come from replacing ".shp" case-insensitively, so "Field.SHP" gives
        /// "Field.shx" and "Field.dbf". With overwriteFile false, any existing file among the three
        /// makes it return false before anything is written.
        /// </summary>
        public bool SaveToFile(ICRIO crio, FilePathApp shpFilePath, bool overwriteFile)
        {
            /*
             * Use this method when you want to save to .shx, .shp, and .dbf files. 
             * You **must** call this on the path of the .shp file. The companion .shx and .dbf file names are derived from that name. 
             */
            var filePath = shpFilePath;
            var shxpath = shpFilePath.Replace(".shp", ".shx", StringComparison.OrdinalIgnoreCase);
            var dbfpath = shpFilePath.Replace(".shp", ".dbf", StringComparison.OrdinalIgnoreCase);

            // Deletes run before the bytes are built, so an exception in GetBytes or CR_DBF.Save
            // leaves the old files already gone.
            if (overwriteFile)
            {
                if (crio.File.Exists(filePath))
                {
                    crio.File.Delete(filePath);
                }

                if (crio.File.Exists(shxpath))
                {
                    crio.File.Delete(shxpath);
                }

                if (crio.File.Exists(dbfpath))
                {
                    crio.File.Delete(dbfpath);
                }
            }
            else
            {
                if (crio.File.Exists(filePath))
                {
                    return false;
                }

                if (crio.File.Exists(shxpath))
                {
                    return false;
                }

                if (crio.File.Exists(dbfpath))
                {
                    return false;
                }
            }



            // Record bytes are built only after the path checks pass. GetBytes also resets the
            // header bounding box.
            GetBytesResult res = GetBytes();

            crio.File.WriteAllBytes(filePath, res.shpbytes);
            crio.File.WriteAllBytes(shxpath, res.shxbytes);
            // The attribute table is written as it stands. Its row count is not checked against
            // Records.
            byte[] dbfbytes = CR_DBF.Save();
            crio.File.WriteAllBytes(dbfpath, dbfbytes);


            return true;
        }

        /// <summary>
        /// Writes the polygon form produced by GetPolygonTypeOfShapefileBytes plus a .prj. Any
        /// existing .shp, .shx, .dbf or .prj is always deleted first, so there is no keep-existing
        /// option.
        /// </summary>
        public async Task<bool> SavePolygonShapefileToFile(ICRIO crio, FilePathApp shpFilePath, MELLAREXServerConnection serverConnection)
        {
            try
            {
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Starting.");
                FilePathApp filePath = shpFilePath;
                FilePathApp shxpath = shpFilePath.Replace(".shp", ".shx", StringComparison.OrdinalIgnoreCase);
                FilePathApp dbfpath = shpFilePath.Replace(".shp", ".dbf", StringComparison.OrdinalIgnoreCase);
                // The .prj path is derived by the same case-insensitive replacement as the other
                // companions.
                FilePathApp prjpath = shpFilePath.Replace(".shp", ".prj", StringComparison.OrdinalIgnoreCase);

                if (crio.File.Exists(filePath))
                {
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Deleting pre-existing file " + filePath + ".");
                    crio.File.Delete(filePath);
                }

                if (crio.File.Exists(shxpath))
                {
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Deleting pre-existing file " + shxpath + ".");
                    crio.File.Delete(shxpath);
                }

                if (crio.File.Exists(dbfpath))
                {
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Deleting pre-existing file " + dbfpath + ".");
                    crio.File.Delete(dbfpath);
                }

                if (crio.File.Exists(prjpath))
                {
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Deleting pre-existing file " + prjpath + ".");
                    crio.File.Delete(prjpath);

                }

                // Needs the server connection because hole detection runs a PostGIS call for each
                // ring.
                GetBytesResult res = await GetPolygonTypeOfShapefileBytes(serverConnection).ConfigureAwait(false);

                crio.File.WriteAllBytes(filePath, res.shpbytes);
                crio.File.WriteAllBytes(shxpath, res.shxbytes);
                byte[] dbfbytes = CR_DBF.Save();
                crio.File.WriteAllBytes(dbfpath, dbfbytes);
                // The projection text is always the fixed WGS84 string from
                // exportWGS1984Projection.
                crio.File.WriteAllText(prjpath, res.shapefileProjection);
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": SHP written to " + filePath + ".");

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Converts GPS points (X longitude, Y latitude, Z value) to northing/easting points and
        /// drops later points whose northing and easting exactly equal an earlier one. Unlike
        /// GenerateNorthingEastingPointsOnce, it does not call InitializeNorthingEastingDict.
        /// </summary>
        public NorthingEastingPoints GenerateNorthingEastingPointsOnceFromGPS(List<CRPointD3> gpsPoints)
        {
            NorthingEastingPoints northingEastingPoints = new NorthingEastingPoints();

            LatLngUTMConverter conv = new LatLngUTMConverter();
            // The zone number and letter come from the first point only, so an empty list throws
            // here.
            UTMPoint pt = conv.convertLatLngToUtm(gpsPoints[0].Y, gpsPoints[0].X);
            UTMZone = pt.ZoneNumber;
            UTMZoneLetter = pt.ZoneLetter;

            foreach (var aPoint in gpsPoints)
            {
                var y = aPoint.Y;
                var x = aPoint.X;
                var z = aPoint.Z;
                LatLngUTMConverter aConv = new LatLngUTMConverter();
                // Each point is converted on its own, so points in other zones get their own
                // zone's coordinates while UTMZone keeps the first point's zone.
                UTMPoint aPoint2 = aConv.convertLatLngToUtm(y, x);
                var northing = aPoint2.Northing;
                var easting = aPoint2.Easting;
                WorkingNorthingEastingLookupPoint ptToAdd = new WorkingNorthingEastingLookupPoint()
                {
                    latitude = y,
                    longitude = x,
                    value = z,
                    easting = easting,
                    northing = northing
                };
                // The duplicate check scans every point kept so far, so its cost grows with the
                // square of the point count.
                var unique = true;
                foreach (var aPoint3 in northingEastingPoints.Points())
                {
                    if (aPoint3.northing == ptToAdd.northing && aPoint3.easting == ptToAdd.easting)
                    {
                        unique = false;
                    }
                }
                if (unique)
                {
                    northingEastingPoints.Add(ptToAdd);
                }
            }
            return northingEastingPoints;
        }

        /// <summary>
        /// Builds de-duplicated grid input points from the DBF. Column positions are fixed per file
        /// type, except ELNOREX, whose coordinates are already northing/easting and are converted
        /// back to lat/long. Unknown types throw. typeOfGridToGenerate must be "Shallow" or "Deep"
        /// (any case) for EM38, TSM and VERIS, or a column name for ELNOREX.
        /// </summary>
        public NorthingEastingPoints GenerateNorthingEastingPointsOnce(string typeOfGridToGenerate)
        {
            // The UTM-to-lat/long conversion for ELNOREX gets this flag, which is true for zone 0
            // or any positive zone.
            var gridIsInWGS84NAD83 = (UTMZone >= 0);
            NorthingEastingPoints northingEastingPoints = new NorthingEastingPoints();
            /* Determine the type of shape file */
            var s = TypeOfShapeFile;

            // Only these three types are recorded in CalculatedGridType. ELNOREX is matched
            // against the type string directly below.
            if (s == "EM38")
            {
                CalculatedGridType = "EM38";
            }
            if (s == "VERIS")
            {
                CalculatedGridType = "VERIS";
            }
            if (s == "TSM")
            {
                CalculatedGridType = "TSM";
            }
            /*
             * Retain compatibility with previous version
             */
            int LatColumn = -19012103;
            // Starting values that every branch below either replaces or throws past, so no row is
            // ever read with them.
            int LonColumn = -19012104;
            int GridCellColumn = -19012105;
            // EM38 and TSM share columns 0 (latitude) and 1 (longitude). EM38 reads shallow/deep
            // from 2/3 and TSM from 3/4, while VERIS swaps latitude and longitude to 1 and 0.
            if (CalculatedGridType == "EM38")
            {
                var rowForLatitude = 0;
                var rowForLongitude = 1;
                var rowForShallowVal = 2;
                var rowForDeepVal = 3;
                LatColumn = rowForLatitude;
                LonColumn = rowForLongitude;
                // The sensor type is compared in lower case, so "shallow", "SHALLOW" and "Shallow"
                // all select the shallow column.
                if (typeOfGridToGenerate.ToLower() == "Shallow".ToLower())
                {
                    GridCellColumn = rowForShallowVal;
                }
                else if (typeOfGridToGenerate.ToLower() == "Deep".ToLower())
                {
                    GridCellColumn = rowForDeepVal;
                }
                else
                {
                    throw new ArgumentException("Type is not either Shallow or Deep");
                }
            }
            else if (CalculatedGridType == "TSM")
            {
                var rowForLatitude = 0;
                var rowForLongitude = 1;
                var rowForShallowVal = 3;
                var rowForDeepVal = 4;
                LatColumn = rowForLatitude;
                LonColumn = rowForLongitude;
                if (typeOfGridToGenerate.ToLower() == "Shallow".ToLower())
                {
                    GridCellColumn = rowForShallowVal;
                }
                else if (typeOfGridToGenerate.ToLower() == "Deep".ToLower())
                {
                    GridCellColumn = rowForDeepVal;
                }
                else
                {
                    throw new ArgumentException("Type is not either Shallow or Deep");
                }
            }
            else if (CalculatedGridType == "VERIS")
            {
                var rowForLatitude = 1;
                var rowForLongitude = 0;
                var rowForShallowVal = 2;
                var rowForDeepVal = 3;
                LatColumn = rowForLatitude;
                LonColumn = rowForLongitude;
                if (typeOfGridToGenerate.ToLower() == "Shallow".ToLower())
                {
                    GridCellColumn = rowForShallowVal;
                }
                else if (typeOfGridToGenerate.ToLower() == "Deep".ToLower())
                {
                    GridCellColumn = rowForDeepVal;
                }
                else
                {
                    throw new ArgumentException("Type is not either Shallow or Deep");
                }
            }
            else if (s == "ELNOREX")
            {
                // ELNOREX columns 1 and 2 hold northing and easting, which are read into y and x
                // and converted to lat/long below.
                var rowForLatitude = 1;
                var rowForLongitude = 2;
                LatColumn = rowForLatitude;
                LonColumn = rowForLongitude;
                // An exact, case-insensitive numeric column name is tried first. Without one, a
                // numeric column whose name starts with the type is used.
                if (!TryGetValueColumn(typeOfGridToGenerate, out GridCellColumn))
                {
                    
                    GridCellColumn = 0;
                    var foundit = false;
                    // The prefix scan does not stop at the first hit, so the last match wins: with
                    // numeric columns "ec_a" and "ec_b", type "EC" uses "ec_b".
                    for (int colrun = 0; colrun < CR_DBF.Columns.Count; colrun++)
                    {
                        if (CR_DBF.Columns[colrun].ColumnType == CR_DBF_ColumnType.Number &&
                            CR_DBF.Columns[colrun].FieldName.ToLowerInvariant().StartsWith(typeOfGridToGenerate.ToLowerInvariant()))
                        {
                            GridCellColumn = colrun;
                            foundit = true;
                        }
                    }
                    if (!foundit)
                    {
                        throw new Exception("Error eCYcwXkDxYpq858W59fp: Didn't find a column with name " + typeOfGridToGenerate + " in the DBF table.");
                    }
                }
            }
            else
            {
                throw new ArgumentException("Unknown Type of shape file.");
            }

            // Keys are exact (northing, easting) pairs. The first row at a position is kept and
            // later rows at the same position are dropped.
            var dict = new System.Collections.Concurrent.ConcurrentDictionary<(double northing, double easting), bool>();
            foreach (var row in CR_DBF.Rows)
            {
                // Coordinate and value cells must be numeric cells, or the cast throws for that
                // row and the whole call fails.
                double y = Convert.ToDouble(((CR_DBF_Number_Cell)row.Cells[LatColumn]).Value);
                double x = Convert.ToDouble(((CR_DBF_Number_Cell)row.Cells[LonColumn]).Value);
                var cell = (CR_DBF_Number_Cell)row.Cells[GridCellColumn];
                double value = 0;
                // For non-ELNOREX types an empty or whitespace cell counts as value 0. ELNOREX rows
                // with blank or whitespace values are skipped entirely below.
                if (string.IsNullOrWhiteSpace(cell.Value))
                {
                    value = 0;
                }
                else
                {
                    value = Convert.ToDouble(cell.Value);
                }

                LatLngUTMConverter conv = new LatLngUTMConverter();
                WorkingNorthingEastingLookupPoint ptToAdd = new WorkingNorthingEastingLookupPoint();
                double northing, easting;
                // ELNOREX rows with a blank value are skipped before conversion, while other types
                // keep them with value 0.
                if (s == "ELNOREX")
                {
                    if (string.IsNullOrWhiteSpace(cell.Value))
                    {
                        continue;
                    }
                    northing = y;
                    easting = x;
                    // UTMZone must already be set, for example by LoadShapeFile, because an
                    // ELNOREX conversion uses only the instance's zone.
                    var latlong = conv.convertUtmToLatLng(easting, northing, UTMZone, gridIsInWGS84NAD83);
                    ptToAdd.latitude = latlong.Lat;
                    ptToAdd.longitude = latlong.Lon;
                }
                else
                {
                    UTMPoint aPoint2 = conv.convertLatLngToUtm(y, x);
                    northing = aPoint2.Northing;
                    easting = aPoint2.Easting;
                    ptToAdd.latitude = y;
                    ptToAdd.longitude = x;
                }
                ptToAdd.value = value;
                ptToAdd.easting = easting;
                ptToAdd.northing = northing;
                
                // TryAdd fails for a position already seen, so only the first point there is
                // added.
                if (dict.TryAdd((ptToAdd.northing, ptToAdd.easting), true))
                {
                    northingEastingPoints.Add(ptToAdd);
                }
            }
            // The lookup dictionary is built once, after all points are added.
            northingEastingPoints.InitializeNorthingEastingDict();
            return northingEastingPoints;
        }

        /// <summary>
        /// Finds the first numeric column whose name equals the type, ignoring case. valueColumn is
        /// -1 when none matches.
        /// </summary>
        private bool TryGetValueColumn(string typeOfGridToGenerate, out int valueColumn)
        {
            // Look for header that matches that sensor type
            valueColumn = -1;
            for (int colrun = 0; colrun < CR_DBF.Columns.Count; colrun++)
            {
                if (CR_DBF.Columns[colrun].ColumnType == CR_DBF_ColumnType.Number &&
                    CR_DBF.Columns[colrun].FieldName.ToLowerInvariant() == typeOfGridToGenerate.ToLowerInvariant())
                {
                    valueColumn = colrun;
                    break;
                }
            }

            return valueColumn != -1;
        }


        /// <summary>
        /// Sums the signed angles that each boundary edge subtends at (x, y). Inside a closed ring
        /// they total about ±2π, outside they cancel to about 0, and anything above 1e-6 in
        /// magnitude counts as inside.
        /// </summary>
        public bool IsPointInsideBoundary(double x, double y)
        {
            /*
            Only convex hulls permitted. See https://www.geeksforgeeks.org/how-to-check-if-a-given-point-lies-inside-a-polygon/ for informatino.
            */
            var Nvertices = boundary.Count;
            // Initialize the angle to P0->Pn->P0
            double angle = IsPointInsideBoundaryGetAngle(boundary[Nvertices - 1].x, boundary[Nvertices - 1].y, x, y, boundary[0].x, boundary[0].y);

            // Loop through all the edges of the polygon 
            for (int i = 0; i < Nvertices - 1; i++)
            {
                // For a unit square around (0.5, 0.5), each edge subtends ±π/2 and the four sum to
                // ±2π. The boundary needs at least one point or indexing throws.
                angle += IsPointInsideBoundaryGetAngle(boundary[i].x, boundary[i].y, x, y, boundary[i + 1].x, boundary[i + 1].y);
            }

            // Because absolute 360 deg angle, return true
            // else return false
            return (Math.Abs(angle) > 0.000001);
        }

        /// <summary>
        /// Signed angle at B from BA to BC, from atan2(cross, dot), in (−π, π]. For A(1,0), B(0,0),
        /// C(0,1) it is π/2. If B coincides with A or C, both parts are 0 and the angle is 0.
        /// </summary>
        public static double IsPointInsideBoundaryGetAngle(double Ax, double Ay, double Bx, double By, double Cx, double Cy)
        {
            double dotProduct = IsPointInsideBoundaryDotProduct(Ax, Ay, Bx, By, Cx, Cy);
            return Math.Atan2(IsPointInsideBoundaryCrossProductLength(Ax, Ay, Bx, By, Cx, Cy), dotProduct);
        }

        /// <summary>
        /// Dot product of BA and BC, the cosine part of the angle.
        /// </summary>
        private static double IsPointInsideBoundaryDotProduct(double Ax, double Ay, double Bx, double By, double Cx, double Cy)
        {
            // Find vectors
            double[] AB = new double[2];
            double[] BC = new double[2];

            AB[0] = Ax - Bx;
            AB[1] = Ay - By;

            BC[0] = Cx - Bx;
            BC[1] = Cy - By;

            // Find dot product
            double dotproduct = AB[0] * BC[0] + AB[1] * BC[1];

            return dotproduct;
        }

        /// <summary>
        /// The z component of BA × BC, the sine part of the angle. Its sign gives the turn
        /// direction, and only the x and y slots of the arrays are used.
        /// </summary>
        public static double IsPointInsideBoundaryCrossProductLength(double Ax, double Ay, double Bx, double By, double Cx, double Cy)
        {
            // Find the vectors
            double[] BA = new double[3];
            double[] BC = new double[3];
            double Cross_product_length;

            BA[0] = Ax - Bx;
            BA[1] = Ay - By;

            BC[0] = Cx - Bx;
            BC[1] = Cy - By;

            // Find cross product
            Cross_product_length = BA[0] * BC[1] - BC[0] * BA[1];

            return Cross_product_length;
        }
    }
}

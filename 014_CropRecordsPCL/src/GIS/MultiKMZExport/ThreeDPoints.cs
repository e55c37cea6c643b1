/*
 * Holds a raster of float values in a flat row-by-row array together with its UTM extents, and
 * smooths, gap-fills and converts coordinates on it. Two index schemes coexist: GetPoint and
 * SetPoint count rows up from the last stored row, while GetGridPoint, SetGridPoint, GetX and GetY
 * follow storage order directly. MultiPassAverage and MultiPassFill replace serialValuePoints
 * after each pass, so later passes and all readers see the new values. The lat/lon conversions
 * need UtmConverter. LoadUTM and the two zone-check methods create it and also overwrite UTM and
 * North, and GetUTMfromWGS creates it if it is null.
 */
using CropRecordsPCL.Helper;
using System.Reflection;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    [Serializable]
    public class ThreeDPoints
    {

        public ThreeDPoints(int PixelWidth, int PixelHeight, float[] _serialValuePoints, double _Xmin, double _Xmax, double _Ymin, double _Ymax)
        {

            Nx = PixelWidth;
       
            Ny = PixelHeight;
        
            Xmax = _Xmax;
            Xmin = _Xmin;
            Ymin = _Ymin;
            Ymax = _Ymax;
            serialValuePoints = _serialValuePoints;
            // A size mismatch is only recorded in BadGrid, not thrown; for example, a 100 × 50
            // grid expects exactly 5000 values.
            if (Nx * Ny != serialValuePoints.Length)
            {
                BadGrid = true;
            }
        }
        public int Nx
        {
            get;
            set;
        }
        public int Ny
        {
            get;
            set;
        }


        //======================= UTM info for this point cloud ========================

        public double Xmin { get; set; }
        public double Xmax { get; set; }
        public double Ymin { get; set; }
        public double Ymax { get; set; }


        /// <summary>
        /// Values are stored Nx per row; the first Nx entries are row Ny-1 in GetPoint coordinates
        /// and row 0 in GetGridPoint coordinates.
        /// </summary>
        public float[] serialValuePoints { get; set; }

        public bool BadGrid { get; private set; }

        /// <summary>
        /// True by default
        /// </summary>
        public bool North { get; set; } = true;

        public void Build3DModel()
        {
        }




        /// <summary>
        /// point in the 3d array, from x and y coords
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <returns></returns>
        public float GetPoint(int X, int Y)
        {
                // Flips Y so that Y = Ny-1 reads the first stored row: with Nx = 4 and Ny = 3,
                // GetPoint(1, 0) reads index (2 - 0) × 4 + 1 = 9.
                int serialIndex = ((Ny-1) - Y) * Nx + X;
                return this.serialValuePoints[serialIndex];
        }

        public float GetGridPoint(int X, int Y)
        {
            // There is no flip here: with Nx = 4, GetGridPoint(1, 0) reads index 1, the same cell
            // as GetPoint(1, 2) when Ny = 3.
            int serialIndex = Y * Nx + X ;
            return this.serialValuePoints[serialIndex];
        }
        public void SetPoint(int X, int Y, float Z)
        {
            // % binds tighter than +, so only X wraps within the row: with Nx = 4, X = 5 writes
            // column 1.
            int serialIndex = ((Ny-1) - Y) * Nx + X % Nx;
            this.serialValuePoints[serialIndex] = Z;

        }
        public void SetGridPoint(int X, int Y, float Z)
        {
            int serialIndex = (Y) * Nx + X % Nx;
            this.serialValuePoints[serialIndex] = Z;

        }

        public int GetX(int serialIndex)
        {
            // GetX and GetY invert the storage-order index used by GetGridPoint: index 9 with Nx =
            // 4 gives X = 1 and Y = 2.
            return serialIndex % Nx;
        }

        public int GetY(int serialIndex)
        {
            return serialIndex / Nx;
        }

        /// <summary>
        /// This does something directly in the same fashion as geotiff does.
        /// Rows decrement from y -1 to zero.
        /// Columns are just a big row 1,000 columns wide whatever the range of serialindexes is (1,000 to 2,000 would be the next full row)
        /// </summary>
        /// <returns></returns>
        public List<float> GetSerialValuePoints()
        {
            List<float> SerialValuePoints = new List<float>();
            int X = 0;
            // Y runs down from Ny-1 while GetPoint flips it, so cells are visited in storage order
            // and the result matches serialValuePoints element for element.
            for (int Y = Ny - 1; Y >= 0;)
            {
                SerialValuePoints.Add(GetPoint(X, Y));
                X++;
                if (X >= Nx)
                {
                    X = 0;
                    Y--;
                }
            }
            return SerialValuePoints;
        }


        public List<float> AverageArea(int PixelRadius, int centerWeight)
        {
            List<float> AvgPoints = new List<float>();
            float point = 0;
            float newPoint;
      
            int X = 0;
            for (int Y = Ny - 1; Y >= 0;)
            {
                // Null cells are copied unchanged; only non-null cells are averaged over their
                // window.
                if (!Utils.PointIsNull(point = GetPoint(X, Y)))
                {
                    List<float> points = new List<float>();
                    // The window reaches PixelRadius cells each way, is clamped to the grid and
                    // includes the center cell: radius 1 gives 9 cells in the interior and 4 at a
                    // corner.
                    int x1 = X - PixelRadius;
                    int y1 = Y - PixelRadius;
                    int x2 = X + PixelRadius;
                    int y2 = Y + PixelRadius;
                    if (x1 <= 0) x1 = 0;
                    if (y1 <= 0) y1 = 0;
                    if (x2 >= Nx) x2 = Nx - 1;
                    if (y2 >= Ny) y2 = Ny - 1;
                    int x = x1;
                    for (int y = y1; y <= y2;)
                    {
                        points.Add(GetPoint(x, y));
                        x++;
                        if (x > x2)
                        {
                            x = x1;
                            y++;
                        }
                    }
                    // Null neighbors are dropped before averaging, so they add to neither the sum
                    // nor the count.
                    points = points.Where(s => !Utils.PointIsNull(s)).ToList();
                    newPoint = AveragePoint(points, point, centerWeight);
                }
                else {
                    newPoint = point;
                }
                AvgPoints.Add(newPoint);
                X++;
                if (X >= Nx)
                {
                    X = 0;
                    Y--;
                }
            }
            return AvgPoints;
        }
        
      
        public float[] AverageAreaParallel(int PixelRadius, int centerWeight)
        {
            // Results go into this copy while every read uses serialValuePoints, so each cell
            // averages the unmodified input and the outcome does not depend on thread order.
            float[] averagePixelArray = this.serialValuePoints.ToArray();

            // I have to create  anew one because parallel.foreach doesn't do well with lists.

            Parallel.For(0, averagePixelArray.Count(), (pointIndex) =>
            {
                float newPoint;
                float point = serialValuePoints[pointIndex];
                 
                if (!Utils.PointIsNull(point))
                {
                    // reverse engineer X and Y from the index.

                    int X = GetX(pointIndex);
                    int Y = GetY(pointIndex);

                    // Storage-order coordinates with GetGridPoint select the same window cells
                    // that AverageArea picks with its flipped coordinates.
                    int x1 = X - PixelRadius;
                    int y1 = Y - PixelRadius;
                    int x2 = X + PixelRadius;
                    int y2 = Y + PixelRadius;
                    if (x1 <= 0) x1 = 0;
                    if (y1 <= 0) y1 = 0;
                    if (x2 >= Nx) x2 = Nx - 1;
                    if (y2 >= Ny) y2 = Ny - 1;
                    int x = x1;
                    List<float> points = new List<float>();

                    for (int y = y1; y <= y2;)
                    {
                        points.Add(GetGridPoint(x, y));
                        x++;
                        if (x > x2)
                        {
                            x = x1;
                            y++;
                        }
                    }
                    points = points.Where(s => !Utils.PointIsNull(s)).ToList();
                    newPoint = AveragePoint(points, point, centerWeight);
             
                }
                else
                {
                    newPoint = point;
                }

              
                try
                {
                    averagePixelArray[pointIndex] = newPoint;
                }
                catch (Exception ex) {

                    Console.WriteLine("Exception " + ex + " point index" + pointIndex + " point average:" + newPoint);
                }




            });

            return averagePixelArray;
          
        }

        public float[] MultiPassAverage(int PixelRadius, int centerWeight, int Passes)
        {
            // Each pass smooths the previous pass's output; Passes of zero or less returns the
            // current array unchanged.
            for (int a = 0; a < Passes; a++)
            {
                serialValuePoints = AverageAreaParallel(PixelRadius,centerWeight);
                Console.WriteLine("Pass" + a);
            }
            return serialValuePoints;
        }

        public float AveragePoint(List<float> surround, float center, int centerWeight)
        {
            // The center is already one of the surround values, so adding it centerWeight - 1 more
            // times gives it a total weight of centerWeight. For surround 1, 2, 3, 4, 10 with
            // center 10 and centerWeight 3: (20 + 20) / (5 + 2) ≈ 5.71; centerWeight 1 gives the
            // plain mean 4.
            int centerWeightPlusOne = centerWeight -1;
   
          return (float)(surround.Sum() + (center * centerWeightPlusOne)) /(surround.Count + centerWeightPlusOne);
        }

        public float FillPoint(List<float> surround)
        {
            // This is a plain mean; an empty list gives 0 / 0, which is NaN, so FillArea calls it
            // only when at least one neighbor is non-null.
            return (float)surround.Sum() / surround.Count;
        }

        public float[] MultiPassFill(int PixelRadius, int Passes)
        {
            for (int a = 0; a < Passes; a++)
            {
                // Each pass fills only cells within PixelRadius of a value present at the start of
                // that pass: a gap 4 cells wide with radius 1 closes in 2 passes, one cell from
                // each side per pass.
                Build3DModel();
                serialValuePoints = FillArea(PixelRadius);
                Console.WriteLine("Pass" + a);
            }
            return serialValuePoints;
        }

        public float[] FillArea(int PixelRadius)
        {

            // Output is written in storage order through index while reads come from the unchanged
            // serialValuePoints, so cells filled in this pass feed their neighbors only in the
            // next pass.
            float[] FilledPixelArray = new float[Nx * Ny];
         

            float newPoint;
            int X = 0;
            int index = 0;
            for (int Y = Ny - 1; Y >= 0;)
            {
                float point = GetPoint(X, Y);
                // Only null cells are filled, using the mean of the non-null cells in the clamped
                // window; the null center itself drops out.
                if (Utils.PointIsNull(point))
                {
                    List<float> points = new List<float>();
                    int x1 = X - PixelRadius;
                    int y1 = Y - PixelRadius;
                    int x2 = X + PixelRadius;
                    int y2 = Y + PixelRadius;
                    if (x1 <= 0) x1 = 0;
                    if (y1 <= 0) y1 = 0;
                    if (x2 >= Nx) x2 = Nx - 1;
                    if (y2 >= Ny) y2 = Ny - 1;
                    int x = x1;
                    for (int y = y1; y <= y2;)
                    {
                        points.Add(GetPoint(x, y));
                        x++;
                        if (x > x2)
                        {
                            x = x1;
                            y++;
                        }
                    }
                    points = points.Where(s => Utils.PointIsNotNull(s)).ToList();
                    if (points.Count() == 0)
                    {
                        newPoint = point; //can't fill it. nothing to work with.
                    }
                    else
                    {
                        newPoint = FillPoint(points);
                    }
                }
                else
                {
                    newPoint = point;
                }

                FilledPixelArray[index] = newPoint;
                index++;
                X++;
                if (X >= Nx)
                {
                    X = 0;
                    Y--;
                }
            }
            return FilledPixelArray;
        }


        public double Get_Y_UTM(int Y_pixel_index)
        {
            // The pixel index maps linearly, so 0 is Ymin and Ny-1 is Ymax: with Ymin 1000, Ymax
            // 1100 and Ny 11 the spacing is 10, and index 3 gives 1030.
            double a = (Ymax - Ymin) / (Ny-1);
            return (Ymin + (a * Y_pixel_index));
        }


        public double Get_X_UTM(int X_pixel_index)
        {
            double a = (Xmax - Xmin) / (Nx -1 );
            return (Xmin + (a * X_pixel_index));
        }
        public int Get_Row_from_UTM(double NorthingUTM)
        {
            // Values outside [Ymin, Ymax] give -1. Inside, the offset divided by the spacing is
            // rounded with Math.Round's default to-even rule, so in the example above 1025 gives
            // row 2 and 1035 gives row 4.
            if (NorthingUTM > Ymax || NorthingUTM < Ymin)
            {
                return -1;
            }
            double a = NorthingUTM - Ymin;
            double b = (Ymax - Ymin) / (Ny -1);
            return (int)Math.Round((decimal)(a / b), 0);
        }
        public int Get_Column_from_UTM(double EastingUTM)
        {
            // Columns use the same scheme from Xmin: -1 outside [Xmin, Xmax], otherwise the
            // nearest column with ties rounded to even.
            if (EastingUTM > Xmax || EastingUTM < Xmin)
            {
                return -1;
            }
            double a = (Xmax - Xmin) / (Nx-1);
            
            return (int)Math.Round((decimal)((EastingUTM - Xmin) / a), 0);
        }


        public CRLatLon GetWGSLatLong(int X, int Y, int UTM, bool north)
        {
            // Uses the utm and north arguments rather than the UTM and North properties, and needs
            // UtmConverter to be set first.
            var reToVertex2 = UtmConverter.convertUtmToLatLng(Get_X_UTM(X), Get_Y_UTM(Y), UTM, north);
           
            var x = new CRLatLon() {Lat = reToVertex2.Lat, Lon = reToVertex2.Lon };

            return x;
        }


        public CRLatLon GetUTMfromWGS(double lon, double lat)
        {
            // This can be used for either UTM or TWD

            if (UtmConverter == null)
            {
                UtmConverter = new LatLngUTMConverter();
            }
            var ll = UtmConverter.convertLatLngToUtm(lat, lon);
            // CRLatLon is reused here as a UTM pair: Lat holds the northing and Lon the easting.
            CRLatLon cr =  new CRLatLon() { Lat = ll.Northing, Lon = ll.Easting };
            return cr;
        }

        public (double Northing, double Easting) GetUTMfromWGS(double lon, double lat, int overrideUTMZone)
        {
            if (UtmConverter == null)
            {
                UtmConverter = new LatLngUTMConverter();
            }
            var ll = UtmConverter.convertLatLngToUtm(lat, lon, overrideUTMZone);
            return ( ll.Northing, ll.Easting);
        }

        public int UTM { get; set; }

        public CRLatLon UpperLeftLatLong { get; set; }
        public CRLatLon UpperRightLatLong { get; set; }
        public CRLatLon LowerLeftLatLong { get; set; }

        public CRLatLon LowerRightLatLong { get; set; }

        public UTMPoint UTMConversionUL { get; set; }

        public UTMPoint UTMConversionLR { get; set; }

        public LatLngUTMConverter UtmConverter { get; set; }


        public void LoadUTM(int utm, bool north)
        {
            UTM = utm;
            North = north;
            
            UtmConverter = new LatLngUTMConverter("WGS 84");


            // Pixel (0, 0) is Xmin, Ymin, and each corner here is the lat/lon of the column and
            // row passed; for example, UpperRightLatLong uses column 0, row Ny-1, which is Xmin,
            // Ymax.
            UpperLeftLatLong = GetWGSLatLong(0, 0, UTM, north);
            // The first argument is the column and the second the row.
            UpperRightLatLong = GetWGSLatLong(0, Ny - 1, UTM, north);
            LowerLeftLatLong = GetWGSLatLong(Nx - 1, 0, UTM, north);
            LowerRightLatLong = GetWGSLatLong(Nx - 1, Ny - 1, UTM, north);

            // Converts the first corner back to UTM to get the zone letter used by the
            // CoordinateSharp conversions that follow.
            UTMConversionUL = UtmConverter.convertLatLngToUtm(UpperLeftLatLong.Lat, UpperLeftLatLong.Lon);

            var o1 = CoordinateSharp.UniversalTransverseMercator.ConvertUTMtoLatLong(new CoordinateSharp.UniversalTransverseMercator(UTMConversionUL.ZoneLetter, UTM, Get_X_UTM(0), Get_Y_UTM(0)));
            var o = CoordinateSharp.UniversalTransverseMercator.ConvertUTMtoLatLong(new CoordinateSharp.UniversalTransverseMercator(UTMConversionUL.ZoneLetter, UTM, Get_X_UTM(Nx-1), Get_Y_UTM(Ny - 1)));
        }

        /// <summary>
        /// This gets set whether it's correct initially or initialized later on by the UTM zone getter alithmetic.
        /// </summary>
        /// <param name="utm"></param>
        /// <param name="north"></param>
        /// <returns></returns>
        public bool IsSuppliedUTMCorrectForThisGrid(int utm, bool north)
        {
            UTM  = utm;
            North = north;
          
            // UTM, North, UtmConverter, UTMConversionUL and UTMConversionLR are overwritten as
            // side effects, whatever the result.
            UtmConverter = new LatLngUTMConverter("WGS 84");
            var UpperLeftLatLong1 = GetWGSLatLong(0, 0, UTM, north);
            // Index (Nx, Ny) is one spacing past the last cell, so this corner lies one cell
            // beyond Xmax and Ymax.
            var LowerRightLatLong1 = GetWGSLatLong(Nx, Ny, UTM, north);
            UTMConversionUL = UtmConverter.convertLatLngToUtm(UpperLeftLatLong1.Lat, UpperLeftLatLong1.Lon);
            UTMConversionLR = UtmConverter.convertLatLngToUtm(LowerRightLatLong1.Lat, LowerRightLatLong1.Lon);
            

            // The zone is accepted only when both converted corners fall in it. If the first
            // corner is in the supplied zone but the far corner is not, a zone change within the
            // field is logged; any other mismatch is logged as a wrong zone.
            if (UTMConversionUL.ZoneNumber == UTM && UTMConversionLR.ZoneNumber == UTM)
            {
                return true;
            }
            else 
            {
                if (UTMConversionUL.ZoneNumber == UTM && UTMConversionLR.ZoneNumber != UTM)
                {
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Error Io6rQrT3AxkDA4qkZU UTM Zone change mid-field.");
                    return false;
                }
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + "THIS APPEARS TO BE THE WRONG UTM FOR THIS GRID. UTMCONVERTED LAT LONG UTM IS " + UTMConversionUL.ZoneNumber.ToString() + ", and the UTM supplied is " + UTM.ToString());
                return false;
            }

        }

         public static (double lat,double lon) unrotateALatLonPoint(double latR, double lonR, double theta, double phi)
      {
    // Inputs are in radians. The point becomes a unit-sphere vector, the rotation set by theta and
    // phi is applied, and asin of z and atan2 of y and x return latitude and longitude in radians.
    double x = Math.Cos(lonR) * Math.Cos(latR); // not real x ;
    double y = Math.Sin(lonR) * Math.Cos(latR);// not real y;
    double z = Math.Sin(latR);
    double xPP = Math.Cos(theta) * Math.Cos(phi) * x + Math.Sin(phi) * y +Math.Sin(theta) * Math.Cos(phi) * z;
    double yPP = -1 * Math.Cos(theta) * Math.Sin(phi) * x + Math.Cos(phi) * y - Math.Sin(theta) * Math.Sin(phi) * z;
    double zPP = -1 * Math.Sin(theta) * x + Math.Cos(theta) * z;
 

            double latUn = Math.Asin(zPP);
    double lonUn = Math.Atan2(yPP, xPP);

            return (latUn, lonUn);
    
      }

        public static (double X, double Y) rotateInRadiansAPointOnACartesianSurface(double originX, double originY, double pointX, double pointY, double angleInRadians)
        {
            // This is a 2D rotation about the origin point, and positive angles turn
            // counterclockwise when Y points up: origin (0, 0), point (1, 0) and π/2 give about
            // (0, 1).
            double qx = originX + Math.Cos(angleInRadians) * (pointX - originX) - Math.Sin(angleInRadians) * (pointY - originY);
            double qy = originY + Math.Sin(angleInRadians) * (pointX - originX) + Math.Cos(angleInRadians) * (pointY - originY);
            return (qx, qy);
        }
        public static (double X, double Y) rotateInDegreesAPointOnACartesianSurface(double originX, double originY, double pointX, double pointY, double angleInDegrees)
        {
       double angleInRadians = (Math.PI / 180)* angleInDegrees;
            return rotateInRadiansAPointOnACartesianSurface(originX, originY, pointX, pointY, angleInRadians);
        }



        public int IKnowMySuppliedUTMIsWrongWhatShouldItBe(int utm, bool north)
        {
            UTM = utm;
            North = north;

            UtmConverter = new LatLngUTMConverter("WGS 84");
            UpperLeftLatLong = GetWGSLatLong(0, 0, UTM, north);
            // The correct zone is derived from the (0, 0) corner only, projected with the supplied
            // zone and converted back; a match throws, because the caller has stated the zone is
            // wrong. UTM, North, UtmConverter, UpperLeftLatLong and UTMConversionUL are
            // overwritten along the way.
            UTMConversionUL = UtmConverter.convertLatLngToUtm(UpperLeftLatLong.Lat, UpperLeftLatLong.Lon);

            if (UTMConversionUL.ZoneNumber == UTM)
            {
                throw new Exception("IKNOWMYSUPPLIEDUTMISWRONGWHATSHOULDITBE: The UTM is actually right. This should never happen.");
            }
            else
            {
                return UTMConversionUL.ZoneNumber;
            }
        }


        public CRLatLon UpperLeftPoint
        {
            get
            {
                // The corner points are computed on each read from the extents with the current
                // UTM and North, so they follow the latest LoadUTM or zone check; UTM is 0 until
                // one of those runs or it is set.
                return UTMPoint_Manager.ToCRLatLon(new UTMPoint(Xmin, Ymax, UTM, North));
            }
        }

        public CRLatLon UpperRightPoint
        {
            get
            {
                return UTMPoint_Manager.ToCRLatLon(new UTMPoint(Xmax, Ymax, UTM, North));
            }
        }

        public CRLatLon LowerLeftPoint
        {
            get
            {
                return UTMPoint_Manager.ToCRLatLon(new UTMPoint(Xmin , Ymin, UTM, North));
            }
        }

        public CRLatLon LowerRightPoint
        {
            get
            {
                return UTMPoint_Manager.ToCRLatLon(new UTMPoint(Xmax , Ymin, UTM, North));
            }
        }
    }
}

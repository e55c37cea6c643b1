using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS.SurferGrid
{

    /// <summary>
    /// Surfer-style raster: bounds, dimensions, value range, lazily computed GPS bounds and a flat
    /// list of points. A full grid holds XCols * YRows points; a sparse grid holds fewer.
    /// </summary>
    public class Grid
    {

        /// <summary>
        /// Null value to use for Double grids
        /// </summary>
        public double NullValueDouble = double.MaxValue;

        /// <summary>
        /// Null value to use for Float grids
        /// </summary>
        public float NullValueFloat = 1.70141e+38f;

        /// <summary>
        /// Cached highest GPS easting of the grid.
        /// </summary>
        public double xHiGPS = double.MinValue;

        /// <summary>
        /// Cached lowest GPS easting of the grid.
        /// </summary>
        public double xLoGPS = double.MaxValue;

        /// <summary>
        /// Cached highest GPS northing of the grid.
        /// </summary>
        public double yHiGPS = double.MinValue;

        /// <summary>
        /// Cached lowest GPS northing of the grid.
        /// </summary>
        public double yLoGPS = double.MaxValue;

        /// <summary>
        /// Id of the grid
        /// </summary>
        public string Id { get; set; } = "DSBB";

        /// <summary>
        /// Contains all the data necessary for the grids legend
        /// </summary>
        public GridLegendSettings LegendSettings { get; set; } = new GridLegendSettings();

        /// <summary>
        /// Contains all the data necessary to draw the colors of the grid and convert values to colors.
        /// </summary>
        public GridColTab GridColTab { get; set; } = new GridColTab();

        /// <summary>
        /// Holds all the information from a GDW file when applicable.
        /// </summary>
        public GridGDW GridGdw { get; set; } = new GridGDW();

        /// <summary>
        /// The units of the grid.
        /// </summary>
        public string Units { get; set; } = "UNDEFINED";

        /// <summary>
        /// The decimal precision to use when reading in and displaying values from the grid.
        /// </summary>
        public double DecimalPrecision { get; set; } = Double.NaN;

        /// <summary>
        /// Stores min/max values and a middle value for 11 kmeans clusters
        /// </summary>
        public GridKMeansStats KMeansStats { get; set; } = new GridKMeansStats();

        /// <summary>
        /// The number of columns in the grid.
        /// </summary>
        public int XCols { get; set; }

        /// <summary>
        /// The number of rows in the grid.
        /// </summary>
        public int YRows { get; set; }

        /// <summary>
        /// The lowest easting of the grid.
        /// </summary>
        public double Xlo { get; set; }

        /// <summary>
        /// The highest easting of the grid.
        /// </summary>
        public double Xhi { get; set; }

        /// <summary>
        /// The lowest northing of the grid.
        /// </summary>
        public double Ylo { get; set; }

        /// <summary>
        /// The highest northing of the grid.
        /// </summary>
        public double Yhi { get; set; }

        /// <summary>
        /// The Z low bounds of the grid.
        /// </summary>
        public double Zlo { get; set; }

        /// <summary>
        /// The Z high bounds of the grid.
        /// </summary>
        public double Zhi { get; set; }

        /// <summary>
        /// The lowest value contained inside the grids values.
        /// </summary>
        public double ValueLow { get; set; }

        /// <summary>
        /// The highest value contained inside the grids values.
        /// </summary>
        public double ValueHigh { get; set; }

        /// <summary>
        /// The lowest value of the Eastings of the grid coverted to GPS coords.
        /// On calling this value, if it has not been set, the GPS coords for the grid will be calculated and stored here.
        /// </summary>
        public double XloGPS
        {
            get
            {
                // UTMZone must be set before any GPS bound is read, otherwise this throws.
                // Assigning the sentinel back through the setter forces recomputation on the next
                // read.
                if (UTMZone == 0) throw new Exception("GPS Bounds being computed, but the UTM zone is not defined for this grid yet. UTM Zone and letter must be set ahead of calculating the GPS Bounds.");
                if (xLoGPS == double.MaxValue)
                {
                    GridGPSBoundsUpdater.UpdateGPSBoundsOfGrid(this);
                }
                return xLoGPS;
            }
            
            set
            {
                xLoGPS = value;
            }
        }
        /// <summary>
        /// The highest value of the Eastings of the grid coverted to GPS coords.
        /// On calling this value, if it has not been set, the GPS coords for the grid will be calculated and stored here.
        /// </summary>
        public double XhiGPS
        {
            get
            {
                if (UTMZone == 0) throw new Exception("GPS Bounds being computed, but the UTM zone is not defined for this grid yet. UTM Zone and letter must be set ahead of calculating the GPS Bounds.");
                if (xHiGPS == double.MinValue)
                {
                    GridGPSBoundsUpdater.UpdateGPSBoundsOfGrid(this);
                }
                return xHiGPS;
            }
            
            set
            {
                xHiGPS = value;
            }
        }
        /// <summary>
        /// The lowest value of the Northings of the grid coverted to GPS coords.
        /// On calling this value, if it has not been set, the GPS coords for the grid will be calculated and stored here.
        /// </summary>
        public double YloGPS
        {
            get
            {
                if (UTMZone == 0) throw new Exception("GPS Bounds being computed, but the UTM zone is not defined for this grid yet. UTM Zone and letter must be set ahead of calculating the GPS Bounds.");
                if (yLoGPS == double.MaxValue)
                {
                    GridGPSBoundsUpdater.UpdateGPSBoundsOfGrid(this);
                }
                return yLoGPS;
            }
            
            set
            {
                yLoGPS = value;
            }
        }
        /// <summary>
        /// The highest value of the Northings of the grid coverted to GPS coords.
        /// On calling this value, if it has not been set, the GPS coords for the grid will be calculated and stored here.
        /// </summary>
        public double YhiGPS
        {
            get
            {
                if (UTMZone == 0) throw new Exception("GPS Bounds being computed, but the UTM zone is not defined for this grid yet. UTM Zone and letter must be set ahead of calculating the GPS Bounds.");
                if (yHiGPS == double.MinValue)
                {
                    GridGPSBoundsUpdater.UpdateGPSBoundsOfGrid(this);
                }
                return yHiGPS;
            }
            
            set
            {
                yHiGPS = value;
            }
        }
        /// <summary>
        /// True or False, depending on whether the grids pixels will be forcibly clamped to the custom lower and upper pixel range.
        /// </summary>
        public bool customPixelValuesSet { get; set; } = false;
        /// <summary>
        /// The lower boundary of the grid.
        /// </summary>
        public double customLowerPixelValue { get; set; } = 0;
        /// <summary>
        /// The upper boundary of the grid.
        /// </summary>
        public double customUpperPixelValue { get; set; }
        /// <summary>
        /// Internal use.
        /// </summary>
        public int customLowerPixelValueXLocation { get; set; } = 0;
        /// <summary>
        /// Internal use.
        /// </summary>
        public int customUpperPixelValueXLocation { get; set; } = 0;
        /// <summary>
        /// Internal use.
        /// </summary>
        public int customLowerPixelValueYLocation { get; set; } = 0;
        /// <summary>
        /// Internal use.
        /// </summary>
        public int customUpperPixelValueYLocation { get; set; } = 0;

        /// <summary>
        /// The pixel size in the Easting direction.
        /// </summary>
        public double XResolution
        {
            get
            {
                // Range divided by cell count. For example, Xlo 0, Xhi 100 and XCols 11 give about
                // 9.09. XCols 0 gives infinity rather than an exception.
                return (Xhi - Xlo) / XCols;
            }
        }
        /// <summary>
        /// The pixel size in the Northing direction.
        /// </summary>
        public double YResolution
        {
            get
            {
                // Negative whenever Yhi > Ylo, because rows run from the top down.
                return (Ylo - Yhi) / YRows;
            }
        }
        /// <summary>
        /// The pixel size in the Easting direction.
        /// </summary>
        public double XResolutionDalvoria
        {
            get
            {
                // Range divided by (count - 1), always positive. The example above gives 100/10 =
                // 10. A single column divides by zero and yields NaN or infinity.
                return Math.Abs((Xhi - Xlo) / (XCols - 1));
            }
        }
        /// <summary>
        /// The pixel size in the Northing direction.
        /// </summary>
        public double YResolutionDalvoria
        {
            get
            {
                return Math.Abs((Yhi - Ylo) / (YRows - 1));
            }
        }
        /// <summary>
        /// Internal use.
        /// </summary>
        public double XResolutionADMS
        {
            get
            {
                // Range minus one, divided by count. The example above gives 99/11 = 9.
                return Math.Abs((Xhi - Xlo - 1) / XCols);
            }
        }
        /// <summary>
        /// internal use.
        /// </summary>
        public double YResolutionADMS
        {
            get
            {
                return Math.Abs((Yhi - Ylo - 1) / YRows);
            }
        }
        /// <summary>
        /// True or False, depending on whether the number of points in the grid is equal to the number of XSize * YSize.
        /// </summary>
        public bool GridTypeFull
        {
            get
            {
                // A null Points list counts as zero, so a 0x0 grid with no points reports itself
                // as full.
                return XCols * YRows == (Points?.Count() ?? 0);
            }
        }
        /// <summary>
        /// True or False, depending on whether the number of points in the grid is NOT equal to the number of XSize * YSize.
        /// </summary>
        public bool GridTypeSparse
        {
            get
            {
                return !GridTypeFull;
            }
        }
        /// <summary>
        /// The UTM zone of the grid.
        /// </summary>
        public int UTMZone { get; set; }
        /// <summary>
        /// The UTM letter of the grid, i.e.  A, B, C ... Z.
        /// </summary>
        public string UTMZoneLetter { get; set; }
        /// <summary>
        /// Optional information utilized by the toolkit.
        /// </summary>
        public string SubFolder { get; set; }
        /// <summary>
        /// Optional information utilized by the toolkit - used to store the filename of the grid AFTER it is read in.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Contains all the grid points by value and location.
        /// </summary>
        public List<GridPoint> Points { get; set; } = new List<GridPoint>();

    }


}

using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// In-memory form of the ten-line geometry file beside a grid, with the numeric lines already
    /// parsed. The string form is GridGDWData.
    /// </summary>
    [Serializable]
    public class GridGDW
    {
        //Line 1:  Xres  [Western (easting) pixel resolution in meters]
        //Line 2:  0     [Southern pixel resolution (not used)]
        //Line 3:  0     [Rotation?  Not used (always set to 0)]
        //Line 4:  Yres  [Northern (northing) pixel resolution in meters]
        //Line 5:  easting        [Easting of the upper left corner of the grid in meters]
        //Line 6:  northing       [Northing of the upper left corner of the grid in meters]
        //Line 7:  Zbase [What pixel to consider base of the lowest for converting values to feet above base for erisk]
        //Line 8:  Zhi   [High elevation value of the grid to consider for converting values to feet above base for erisk]
        //Line 9:  Feet  [Unit of measurement of the grid]
        //Line 10: 1     [Decimal precision to be used for finding min and max of the grid]

        /// <summary>
        /// Line1 - Western (easting) pixel resolution in meters
        /// </summary>
        public float Xres { get; set; }

        /// <summary>
        /// Line2 - Southern pixel resolution (not used - set to '0'))
        /// </summary>
        public string Line2 { get; set; } = "";

        /// <summary>
        /// Line3 - Rotation (not used - set to '0')
        /// </summary>
        public string Line3 { get; set; } = "";

        /// <summary>
        /// Line4 - Northern (northing) pixel resolution in meters
        /// </summary>
        public float Yres { get; set; }

        /// <summary>
        /// Line5 - Easting of the upper left corner of the grid in meters
        /// </summary>
        public double Easting { get; set; }

        /// <summary>
        /// Line6 - Northing of the upper left corner of the grid in meters
        /// </summary>
        public double Northing { get; set; }

        /// <summary>
        /// Line7 - Zbase - pixel to consider the base of the lowest for converting values to feet above base for erisk
        /// </summary>
        public double MinDataValue { get; set; } // For land leveling, the min and max must be set AFTER instantiation, else the original grid min and max will be loaded.

        /// <summary>
        /// Line8 - Zhi - high elevation value to consider for converting values to feet above base for erisk
        /// </summary>
        public double MaxDataValue { get; set; }

        /// <summary>
        /// Line9 - Grid units (i.e. Feet, Meters, Dollars)
        /// </summary>
        public string Units { get; set; } = "";

        /// <summary>
        /// Line10  - Decimal Precision to use for finding Min/Max of grid
        /// </summary>
        public int DecimalPrecision { get; set; }

    }

   


}

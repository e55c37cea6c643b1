using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Raw text of each line of the geometry file. The defaults are what gets written when a field
    /// is not set, and they survive a Load on a missing file.
    /// </summary>
    public class GridGDWData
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
        public string XResolution { get; set; } = "";

        /// <summary>
        /// Line2 - Southern pixel resolution (not used - set to '0'))
        /// </summary>
        public string Line2 { get; set; } = "0";

        /// <summary>
        /// Line3 - Rotation (not used - set to '0')
        /// </summary>
        public string Line3 { get; set; } = "0";

        /// <summary>
        /// Line4 - Northern (northing) pixel resolution in meters
        /// </summary>
        public string YResolution { get; set; } = "";

        /// <summary>
        /// Line5 - Easting of the upper left corner of the grid in meters
        /// </summary>
        public string Easting { get; set; } = "";

        /// <summary>
        /// Line6 - Northing of the upper left corner of the grid in meters
        /// </summary>
        public string Northing { get; set; } = "";

        /// <summary>
        /// Line7 - Zbase - pixel to consider the base of the lowest for converting values to feet above base for erisk
        /// </summary>
        public string MinDataValue { get; set; } = "0";

        /// <summary>
        /// Line8 - Zhi - high elevation value to consider for converting values to feet above base for erisk
        /// </summary>
        public string MaxDataValue { get; set; } = "0";

        /// <summary>
        /// Line9 - Grid units (i.e. Feet, Meters, Dollars)
        /// </summary>
        public string Units { get; set; } = "Feet";

        /// <summary>
        /// Line10  - Decimal Precision to use for finding Min/Max of grid
        /// </summary>
        public string DecimalPrecision { get; set; } = "1";

    }
}

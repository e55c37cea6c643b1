/*
 * Shared string constants for file-dialog filters and for the folder and file names of mobile-app
 * map data, all const members, so they are read as Const.Name and the class is never instantiated.
 */
namespace CropRecordsPCL.ElnoRex
{
    public abstract class Const
    {
        #region paths
        /// <summary>
        /// Filter strings use the "label|pattern" form.
        /// </summary>
        public const string CsvFileFilter = "Comma Separated Value File|*.csv";
        public const string ShpFileFilter = "Shape File|*.shp";

        public const string MobileAppSubfolderName = "MobileApp";
        public const string MapsDataSubfolderName = "MapsData";
        public const string ZoneMapsSubfolderName = "ZoneMaps";
        public const string ElevationGrdFileName = "Elevation.grd";
        public const string ElevationColTabFileName = "Elevation.col_tab";
        public const string ElevationGdwFileName = "Elevation.gdw";
        public const string LidarGrdFileName = "Lidar.grd";
        public const string LidarColTabFileName = "Lidar.col_tab";
        public const string LidarGdwFileName = "Lidar.gdw";
        #endregion
    }
}

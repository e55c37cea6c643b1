/*
 * Reads a six-line world file into pixel size, rotation and top-left values, then turns them into
 * a latitude and longitude bounding box for a bitmap of a given size. Load must run before
 * ToBoundingBox, because ToBoundingBox uses the fields that Load fills and converts the corner UTM
 * coordinates through UTMZone.
 */
using System;
using System.Linq;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.GIS;

public class BPW_WorldFile
{
    private double _PixelSizeX;
    public double PixelSizeX { get { return _PixelSizeX; } set { _PixelSizeX = value; } }

    private double _RotationY;
    public double RotationY { get { return _RotationY; } set { _RotationY = value; } }

    private double _RotationX;
    public double RotationX { get { return _RotationX; } set { _RotationX = value; } }

    private double _PixelSizeY;
    public double PixelSizeY { get { return _PixelSizeY; } set { _PixelSizeY = value; } }

    private double _TopLeftX;
    public double TopLeftX { get { return _TopLeftX; } set { _TopLeftX = value; } }

    private double _TopLeftY;
    public double TopLeftY { get { return _TopLeftY; } set { _TopLeftY = value; } }


    //**********************
    //* Functions ************
    //**********************

    #region Public Load

    /// <summary>
    /// Load into a BPW_WorldFile, the contents of the WLD file
    /// </summary>
    /// <param name="fileContents">String of the file contents to load</param>
    public void Load(string fileContents)
    {
        // Splitting on \n alone leaves a \r at the end of each line from a file with Windows line
        // endings. NumberStyles.Any allows trailing white space, which includes \r, so those lines
        // still parse.
        var lines = fileContents.Split(new[] { "\n" }, StringSplitOptions.None);

        // With fewer than six lines no field changes. A line that fails to parse sets its field to
        // 0, because TryParse writes 0 on failure.
        if (lines.Length >= 6)
        {
            double.TryParse(lines[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _PixelSizeX);
            double.TryParse(lines[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _RotationY);
            double.TryParse(lines[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _RotationX);
            double.TryParse(lines[3], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _PixelSizeY);
            double.TryParse(lines[4], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _TopLeftX);
            double.TryParse(lines[5], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _TopLeftY);
        }
    }

    #endregion

    #region Bounding Box

    public BPW_WorldFile_BoundingBox ToBoundingBox(long bitmapWidth, long bitmapHeight, int utmZone)
    {
        BPW_WorldFile_BoundingBox boundingBox = new BPW_WorldFile_BoundingBox();

        // Only unrotated images are handled; with any rotation the box comes back with all four
        // values at 0.
        if (_RotationY == 0 && _RotationX == 0)
        {
            // Example with TopLeftY 5000000, PixelSizeY -2 and a height of 100: north is 4999999
            // and south is 4999800, so a negative PixelSizeY puts south below north. West and east
            // follow the same pattern using the width.
            double utm_North = this.TopLeftY + (this.PixelSizeY / 2.0);
            double utm_South = this.TopLeftY + (this.PixelSizeY * bitmapHeight);
            double utm_West = this._TopLeftX + (this._PixelSizeX / 2.0);
            double utm_East = this._TopLeftX + (this._PixelSizeX * bitmapWidth);

            var utmNorthWest = UTMZone.UTM_To_LatLon(utm_West, utm_North, utmZone, true);
            var utmSouthEast = UTMZone.UTM_To_LatLon(utm_East, utm_South, utmZone, true);

            boundingBox.Latitude_North = utmNorthWest.Lat;
            boundingBox.Latitude_South = utmSouthEast.Lat;
            boundingBox.Longitude_West = utmNorthWest.Lon;
            boundingBox.Longitude_East = utmSouthEast.Lon;
        }

        return boundingBox;
    }

    #endregion
}

public class BPW_WorldFile_BoundingBox
{
    public double Longitude_East { get; set; }
    public double Longitude_West { get; set; }
    public double Latitude_North { get; set; }
    public double Latitude_South { get; set; }

}

using System;

namespace CRSatellite.Imagery.Sentinel2; 

/// <summary>
/// Small intermediate object that describes the downloaded
/// image patch (the intersection of the input field with the tile.
/// 
/// This object gets converted to a DownloadedPlanetRecord for downstream
/// processing.
/// </summary>
public class DownloadedObject
{
    public Guid fieldid;

    public string shapeWKT = string.Empty;

    /// <summary>
    /// Unset latitude is double.MinValue while unset longitude is NaN, so checks for an unset value
    /// differ between the two.
    /// </summary>
    public double centroidLat = Double.MinValue;

    public double centroidLon = double.NaN;

    /// <summary>
    /// DateTime.MinValue marks an image date that has not been set.
    /// </summary>
    public DateTime imageDate = DateTime.MinValue;

    /// <summary>
    /// Name of the temp file we've made for the satellite image?
    /// </summary>
    public string filename = string.Empty;

    /// <summary>
    /// Base64 encoded tif file with data for our field
    /// </summary>
    public string encodedData = string.Empty;

    /// <summary>
    /// MD5 of the temp file after being encoded and transfered
    /// </summary>
    public string remoteMD5 = string.Empty;

    /// <summary>
    /// The command we use to create the remote MD5 signature
    /// </summary>
    public string remoteMD5Command = string.Empty;

    /// <summary>
    /// Remote temp filename to delete afterwards
    /// </summary>
    public string remoteTempFolder = string.Empty;

    /// <summary>
    /// Only the identity, shape, centroid and date are set here; file name, encoded data and the
    /// remote fields stay empty until set.
    /// </summary>
    public DownloadedObject(Guid FieldID, 
        string Shape, 
        double CentroidLat, 
        double CentroidLon, 
        DateTime sensingPeriodDT)
    {
        fieldid = FieldID;
        shapeWKT = Shape;
        centroidLat = CentroidLat;
        centroidLon = CentroidLon;
        imageDate = sensingPeriodDT;
    }
}

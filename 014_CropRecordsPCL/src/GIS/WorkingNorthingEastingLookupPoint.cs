/*
 * Holds one point's latitude, longitude, northing, easting and value, and is marked serializable.
 */
namespace CropRecordsPCL.GIS;

[Serializable]
public class WorkingNorthingEastingLookupPoint
{
    public double latitude;
    public double longitude;
    public double northing;
    public double easting;
    public double value;
}

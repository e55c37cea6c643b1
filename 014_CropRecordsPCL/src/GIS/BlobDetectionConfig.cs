/*
 * Pairs a zone label with the ARGB color values that mark that zone in an image.
 */
namespace CropRecordsPCL.GIS;

public class BlobDetectionConfig
{
    public int[] Colors;

    public string Zone;

    public BlobDetectionConfig(string zone, int[] colors)
    {
        Zone = zone;
        Colors = colors;
    }
}

/*
 * Immutable grouping data for images: a key image ID, a configuration ID, the maximum distance
 * between images and the image spacing, all set once in the constructor.
 */
namespace CropRecordsPCL.GIS.ElnoRex;

public class ElnoRexImageSet
{
    public ElnoRexImageSet(Guid keyImageID, ulong elnoRexConfigurationID, double maxDistanceBetweenImages,
        double imageSpacing)
    {
        KeyImageID = keyImageID;
        ElnoRexConfigurationID = elnoRexConfigurationID;
        MaxDistanceBetweenImages = maxDistanceBetweenImages;
        ImageSpacing = imageSpacing;
    }

    public Guid KeyImageID { get; }

    public ulong ElnoRexConfigurationID { get; }

    public double MaxDistanceBetweenImages { get; }

    public double ImageSpacing { get; }
}

/*
 * Carries one zone's image count, average and standard deviation, plus where its representative
 * image and overlay are stored; the image id stays Guid.Empty until set.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ZoneStatisticsModel
{
    public int Zone { get; set; }
    public int ImageCount { get; set; }
    public double Average { get; set; }
    public double StandardDeviation { get; set; }
    public Guid RepresentativeImageId { get; set; } = Guid.Empty;
    public string RepresentativeImageBucketName { get; set; } = string.Empty;
    public string RepresentativeImageImagePath { get; set; } = string.Empty;
    public string OverlayFileName { get; set; } = string.Empty;
}

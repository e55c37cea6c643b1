/*
 * A raw volumetric water content reading for a zone at a depth and time.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class RawVolumetricWaterContentDto
{
    public int Zone { get; set; }
    public double DepthM { get; set; }
    public double VolumetricWaterContent { get; set; }
    public DateTime MeasuredDateTime { get; set; }
}

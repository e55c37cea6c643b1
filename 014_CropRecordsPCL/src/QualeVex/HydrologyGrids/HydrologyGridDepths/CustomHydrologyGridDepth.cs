/*
 * Depth option that also carries its own Depth_m value, set by the caller; the factory shown never
 * creates it.
 */
namespace CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

public class CustomHydrologyGridDepth : IHydrologyGridDepth
{
    public double Depth_m { get; set; }
}

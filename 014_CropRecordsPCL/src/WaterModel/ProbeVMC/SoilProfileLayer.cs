/*
 * Holds one depth band's bounds, its averaged or copied VWC, and its S factor.
 */
namespace CropRecordsPCL.WaterModel.ProbeVMC;

public class SoilProfileLayer
{
    public int LayerNum { get; set; }
    public decimal TopDepth { get; set; } = 0.0m;
    public decimal BottomDepth { get; set; } = 0.0m;
    public double VWC { get; set; }
    public double S { get; set; }
}

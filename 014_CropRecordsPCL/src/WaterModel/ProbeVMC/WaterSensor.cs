/*
 * Holds one sensor's reading, depth band and the wilting and field-capacity limits used to clamp
 * it.
 */
namespace CropRecordsPCL.WaterModel.ProbeVMC;

public class WaterSensor
{
    public decimal SensorDepth { get; set; } = 0.0m;
    public decimal LayerMinDepth { get; set; } = 0.0m;
    public decimal LayerMaxDepth { get; set; } = 0.0m;
    public double VWC { get; set; }
    public double WiltingPoint { get; set; }
    public double FieldCapacity { get; set; }
}

/*
 * Pairs one device with the per-depth plant-available-water results calculated for it.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTPlantAvailableWaterByDepthDto
{
    public QualeVexIOTDeviceDto Device { get; set; } = null!;
    public IEnumerable<QualeVexIOTPlantAvailableWaterByDepthCalculator> DepthData { get; set; } = null!;
}

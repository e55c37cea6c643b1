/*
 * Groups a device with its optional thresholds, its dated available-water results, and a flag for
 * frozen data that defaults to false.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTPlantAvailableWaterDto
{
    public QualeVexIOTDeviceDto Device { get; set; } = null!;
    public QualeVexIOTPlantAvailableWaterThresholds? Thresholds { get; set; }
    public IEnumerable<QualeVexIOTPlantAvailableWaterCalculator> AvailableWaterData { get; set; } = null!;
    public bool HasFrozenData { get; set; } = false;
}

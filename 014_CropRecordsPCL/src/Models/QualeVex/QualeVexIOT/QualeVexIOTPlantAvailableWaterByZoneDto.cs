namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

/// <summary>
/// Pairs a device with its root-zone totals.
/// </summary>
public class QualeVexIOTPlantAvailableWaterByZoneDto
{
    public QualeVexIOTDeviceDto Device { get; set; } = null!;
    public QualeVexIOTPlantAvailableWaterByZoneCalculator ZoneData { get; set; } = null!;
}

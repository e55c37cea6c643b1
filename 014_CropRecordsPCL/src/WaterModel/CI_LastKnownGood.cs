/*
 * Holds a last-known-good available-water value with its timestamp, which stays DateTime.MinValue
 * until set, plus an evapotranspiration rate.
 */
namespace CropRecordsPCL.WaterModel;

public class CI_LastKnownGood
{
    public DateTime mmAvailableWaterLKGDT { get; set; } = DateTime.MinValue;
    public double mmAvailableWaterLKG { get; set; }
    public double evapotranspirationRateInMMPerDay { get; set; }
}

/*
 * Holds one soil moisture reading and one soil temperature reading for a device at a retrieval
 * time, with an optional filtered moisture value that starts null and can be filled in later
 * through SetFilteredSoilMoisture.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTSoilDto
{
    public Guid SoilMoistureId { get; set; }
    public DateTime RetrievedDate { get; set; }
    public string QualeVexIotDeviceId { get; set; } = string.Empty;
    public double SoilMoistureDepth { get; set; }
    public double SoilMoistureValue { get; set; }
    public double? SoilMoistureFilteredValue { get; set; }
    public Guid SoilTemperatureId { get; set; }
    public double SoilTemperatureDepth { get; set; }
    public double SoilTemperatureValue { get; set; }
    
    public void SetFilteredSoilMoisture(double? soilMoistureFilteredValue)
    {
        SoilMoistureFilteredValue = soilMoistureFilteredValue;
    }
}

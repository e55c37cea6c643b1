/*
 * One moisture reading in a flat analytics row, joined with its system serial number, record, soil
 * properties, Tau, rainfall, date, device and crop.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexMoistureAnalyticsRawDataWithCropDto
{
    public int SystemSerialNumber { get; set; }
    public Guid RecordId { get; set; }
    public int Zone { get; set; }
    public double Depth { get; set; }
    public double WiltingPoint { get; set; }
    public double FieldCapacity { get; set; }
    public double Porosity { get; set; }
    public double VolumetricWaterContent { get; set; }
    /// <summary>
    /// Percent reading as a fraction, e.g. 32 → 0.32.
    /// </summary>
    public double VolumetricWaterContentDecimal => VolumetricWaterContent / 100;
    public double Tau { get; set; }
    public long RetrievedTicks { get; set; }
    public DateTime DateTime { get; set; }
    public double RainfallMm { get; set; }
    public string DeviceId { get; set; } = "";
    public string Crop { get; set; } = string.Empty;
}

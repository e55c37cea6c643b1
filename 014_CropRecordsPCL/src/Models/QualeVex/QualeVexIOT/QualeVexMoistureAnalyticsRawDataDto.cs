/*
 * One soil moisture reading for a zone and depth, with that depth's offset, wilting point, field
 * capacity and retrieval ticks.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexMoistureAnalyticsRawDataDto 
{
    public int Zone { get; set; }
    public double Depth { get; set; }
    public double DepthOffsetCm { get; set; }
    public double WiltingPoint { get; set; }
    public double FieldCapacity { get; set; }
    public double VolumetricWaterContent { get; set; }
    /// <summary>
    /// Percent reading as a fraction, e.g. 25 → 0.25.
    /// </summary>
    public double VolumetricWaterContentDecimal => VolumetricWaterContent / 100;
    public long RetrievedTicks { get; set; }
}

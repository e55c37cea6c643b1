/*
 * Prepares one record for the surface moisture calculator by converting its units to metres and
 * filling defaults.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTSurfaceMoistureCalculationItem
{
    public Guid RecordId { get; }
    public string DeviceId { get; }
    public Guid SurfaceDepthId { get; }
    public double DepthMeters { get; }
    public double PetMetersPerTimestep { get; }
    public double RainFallMeters { get; }

    public QualeVexIOTSurfaceMoistureCalculationItem
    (
        QualeVexIOTSurfaceMoistureDto record,
        Guid surfaceDepthId,
        double petMetersPerTimestep
    )
    {

        RecordId = record.QualeVexIOTRecordId;
        DeviceId = record.QualeVexIOTDeviceId;
        SurfaceDepthId = surfaceDepthId;
        // Rainfall from millimetres to metres, e.g. 5 → 0.005. A null rainfall stays null through
        // the division and becomes 0.
        RainFallMeters = record.Rainfall / 1000 ?? 0;
        // Offset from centimetres to metres, e.g. 15 → 0.15. Zero or a negative value falls back
        // to 0.20 m.
        DepthMeters = record.DepthOffsetCm > 0 ? record.DepthOffsetCm / 100 : 0.20;
        PetMetersPerTimestep = petMetersPerTimestep;
    }
}

namespace CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

/// <summary>
/// Member-less marker whose type alone identifies the zone; HydrologyGridDepthFactory returns it
/// for "Evaporable Zone".
/// </summary>
public class EvaporableZoneHydrologyGridDepth : IHydrologyGridDepth
{
}

/*
 * Member-less marker whose type alone identifies the zone; the factory returns it for "Total
 * Potential Root Zone".
 */
namespace CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

public class TotalRootZoneGridDepth : IHydrologyGridDepth
{
}

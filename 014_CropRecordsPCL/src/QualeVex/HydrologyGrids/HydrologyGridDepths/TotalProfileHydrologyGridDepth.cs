/*
 * Member-less marker whose type alone identifies the zone; the factory returns it for "Total
 * Profile".
 */
namespace CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

public class TotalProfileHydrologyGridDepth : IHydrologyGridDepth
{
}

/*
 * Member-less marker whose type alone identifies the zone; the factory returns it for "SubSoil".
 */
namespace CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

public class SubsoilHydrologyGridDepth : IHydrologyGridDepth
{
}

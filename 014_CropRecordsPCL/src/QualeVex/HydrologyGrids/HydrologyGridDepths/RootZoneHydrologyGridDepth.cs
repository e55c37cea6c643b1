/*
 * Member-less marker whose type alone identifies the zone; the factory returns it for "Developed
 * Root Zone".
 */
namespace CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

public class RootZoneHydrologyGridDepth : IHydrologyGridDepth
{
}

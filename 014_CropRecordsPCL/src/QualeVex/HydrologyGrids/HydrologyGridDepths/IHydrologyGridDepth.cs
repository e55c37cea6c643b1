namespace CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

/// <summary>
/// The depth a hydrology grid is computed over; the implementing type names the zone.
/// </summary>
public interface IHydrologyGridDepth
{
}

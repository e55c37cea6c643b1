/*
 * Kinds of final hydrology grid, with fixed values 0 to 2 and Normal as the default.
 */
namespace CropRecordsPCL.WaterModel.HydrologyGrids
{
	public enum HydrologyFinalGridType
	{
		Normal = 0,
		Total = 1,
		RootingDepth = 2
	}
}

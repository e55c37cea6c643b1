/*
 * Builds a new Grid from a zone map Grid, an evapotranspiration collection, a grid type and a
 * depth. The global:: qualifier pins Grid to the SurferGrid namespace.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
	public interface IDynamicHydrologyGridGenerator
	{
		public global::CropRecordsPCL.GIS.SurferGrid.Grid CloneAndGenerateDynamicHydrologyGrid(
			global::CropRecordsPCL.GIS.SurferGrid.Grid zoneMapGrid, EvapotranspirationCollection evapotranspirationCollection,
			HydrologyGridType hydrologyGridType, IHydrologyGridDepth hydrologyGridDepth);
	}
}

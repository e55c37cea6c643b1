/*
 * Turns one Evapotranspiration record into a ZoneWaterEstimate.
 */
namespace CropRecordsPCL.WaterModel.WaterEstimates
{
	public interface IZoneWaterEstimateLoader
	{
		public ZoneWaterEstimate LoadZoneWaterEstimate(Evapotranspiration evapotranspiration);
	}
}

/*
 * Computes the current day's snapshot from the earlier snapshots, the soil water properties and
 * the arguments. It returns void, so the results go into currentDailySnapshot.
 */
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using System.Collections.Generic;

namespace CropRecordsPCL.WaterModel
{
	public interface IEvapotranspirationDailySnapshotCalculator
	{
		public void CalculateCurrentSnapShotFromPrevious(List<EvapotranspirationDailySnapshot> previousDailySnapshots,
			EvapotranspirationDailySnapshot currentDailySnapshot, SoilWaterProperties soilWaterProperties,
			EvapotranspirationArgs evapotranspirationArgs);
	}
}

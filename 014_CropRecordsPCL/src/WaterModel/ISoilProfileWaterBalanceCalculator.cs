using CropRecordsPCL.WaterModel.ProbeVMC;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using System.Collections.Generic;

namespace CropRecordsPCL.WaterModel
{
	/// <summary>
	/// Steps the soil profile's water balance from one timestep to the next.
	/// </summary>
	public interface ISoilProfileWaterBalanceCalculator
	{
		/// <summary>
		///     Calculates the water balance for the soil profile. This only handles depths in the evaporable zone.
		/// </summary>
		/// <param name="previousColumnET">The previous timestep.</param>
		/// <param name="currentColumnET">The current timestep.</param>
		/// <param name="soilWaterProperties">The soil water properties.</param>
		/// <param name="evapotranspirationArgs">The evapotranspiration arguments.</param>
		public void CalculateCurrentProfileWaterBalanceFromPrevious(
			Evapotranspiration currentColumnET,
			Evapotranspiration previousColumnET,
			List<SoilWaterProperties> soilWaterProperties, EvapotranspirationArgs evapotranspirationArgs,
			double runoffFromPreviousZone__mm);

		/// <summary>
		/// Sets up the first timestep; zone defaults to 0.
		/// </summary>
		public Evapotranspiration CalculateInitialTimestepValues(
			EvapotranspirationArgs evapotranspirationArgs,
			Evapotranspiration firstDayOfEvapotranpirationData,
			List<SoilWaterProperties> soilWaterPropertiesList, SFactorCollection sFactorCollection, int zone = 0);
	}
}

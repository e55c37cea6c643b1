/*
 * Derives soil moisture factors from the probe readings stored in the first day's weather. Sensor
 * depths, keyed in centimetres, are converted to metres. Each depth is mapped to a soil layer to
 * get that layer's wilting point and field capacity. These values go to
 * ProbeSFactorCollectionCalculator together with the VMC readings, a fixed 2.0 m profile depth and
 * the zone settings. The result is null when the weather holds no soil moisture readings.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.WaterModel.ProbeVMC;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    public static class SFactorHelper
    {
		public static SFactorCollection? CalculateSoilMoistureFactors(EvapotranspirationArgs evapotranspirationArgs, Evapotranspiration firstDayOfEvapotranpirationData, List<SoilWaterProperties> soilWaterPropertiesList)
		{
			var moisturesById = firstDayOfEvapotranpirationData.Weather.GetSoilMoistures();

			if (moisturesById.Count == 0)
				return null;

			// Keys and values come from the same dictionary, so depths and VMC readings stay
			// paired by position.
			var soilMoistureSensorDepthsFromWeather = moisturesById.Keys.Select(k => UnitConversion.ConvertUnits(k, "cm", "m")).ToList();
			var soilwaterVmcValues = moisturesById.Values.ToList();

			ProbeSFactorCollectionCalculator sFactorCalculator = new ProbeSFactorCollectionCalculator(null);

			List<double> wiltingPoints = new();
			List<double> fieldCapacities = new();

			const double soilJProfileDepth = 2.0;
			

			foreach (var soilMoistureSensorDepth__m in soilMoistureSensorDepthsFromWeather)
			{
				var soilMoistureSensorDepth__cm = UnitConversion.ConvertUnits(soilMoistureSensorDepth__m, "m", "cm");

				// The depth goes back to centimetres and is truncated to an int before the layer
				// lookup. For example, 15.7 cm is looked up as 15.
				var soilLayerIndex = firstDayOfEvapotranpirationData.GetLayerIndexForDepth((int)soilMoistureSensorDepth__cm);

				// The returned layer index is used directly as a position in
				// soilWaterPropertiesList.
				var soilWaterProperties = soilWaterPropertiesList[soilLayerIndex];

				// Wilting point and field capacity are both scaled by 100, one value per sensor in
				// sensor order.
				wiltingPoints.Add(soilWaterProperties.SoilWaterCharacteristics.WiltingPoint * 100);
				fieldCapacities.Add(soilWaterProperties.SoilWaterCharacteristics.FieldCapacity * 100);
			}

			var calculateSFactorCollectionArgs = new CalculateSFactorCollectionArgs()
			{
				SoilMoistureSensorDepths = soilMoistureSensorDepthsFromWeather,
				VmcValues = soilwaterVmcValues,
				WiltingPoints = wiltingPoints,
				FieldCapacities = fieldCapacities,
				SoilProfileDepth = soilJProfileDepth,
				ZoneFactor = evapotranspirationArgs.ZoneFactor,
				ZoneOfObservation = evapotranspirationArgs.WeatherStationSwatZone
			};

			return sFactorCalculator.CalculateSFactors(calculateSFactorCollectionArgs);
		}
    }
}

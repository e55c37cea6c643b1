/*
 * Weather statistics contract that turns ServerSync_WeatherDetail_V2 rows into monthly
 * precipitation as double stats and monthly growing degree days as int stats, plus per-day
 * degree-day helpers.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Stat;
using CropRecordsPCL.Sync;
using System.Collections.Generic;

namespace CropRecordsPCL.QualeVex.WeatherDetails.Calculator
{
	public interface IWeatherDataCalculator
	{
		IEnumerable<MonthlyStatDto<double>> GetMonthlyPrecipitation(
			IEnumerable<ServerSync_WeatherDetail_V2> source
		);

		IEnumerable<MonthlyStatDto<int>> GetMonthlyGrowingDegreeDays(
			IEnumerable<ServerSync_WeatherDetail_V2> source,
			float cropBaseTemp = 10f
		);
		float CalculateGrowingDegreeDays(float tHigh, float tLow, float tCropBase);

		float CalculateGDD(float tHigh, float tLow, float tCropBase);
	}
}

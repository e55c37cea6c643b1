/*
 * Gets the WeatherData for one day, given a primary station name and a fallback station name.
 */
using CropRecordsPCL.Models;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.QualeVex.WeatherDetails
{
	public interface IWeatherService
	{
		public Task<WeatherData[]> GetWeatherDataAsync(string weatherStation, string fallbackWeatherStation,
			DateOnly date);
	}
}

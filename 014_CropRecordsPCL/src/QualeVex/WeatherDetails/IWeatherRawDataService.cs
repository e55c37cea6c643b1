/*
 * Loads raw WeatherData for a named station between two DateOnly dates, and reports its data
 * source through Source.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.QualeVex.WeatherDetails
{
	public interface IWeatherRawDataService
	{
		public string Source { get; }

		public Task<List<WeatherData>> LoadRawServerDataAsync(string stationName, DateOnly startDate, DateOnly endDate);
	}
}

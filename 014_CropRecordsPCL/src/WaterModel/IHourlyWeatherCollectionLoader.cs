/*
 * Loads an HourlyWeatherCollection for a field, a time span and coordinates, naming a preferred
 * weather data source.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel
{
	public interface IHourlyWeatherCollectionLoader
	{
		public Task<HourlyWeatherCollection> LoadWeatherDetailsCollectionForLocationAndDates(Guid fieldID, DateTime start,
			DateTime end, double lat, double lon, string primaryWeatherDataSource);
	}
}

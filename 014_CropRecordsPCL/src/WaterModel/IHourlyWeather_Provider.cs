/*
 * Requests V2 weather details for a field over a time span at a latitude and longitude, with a
 * primary source name.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel
{
	public interface IHourlyWeather_Provider
	{
		Task<GetWeatherDetailsForFieldV2ResultDTO> GetWeatherDetailsForField_V2(Guid fieldID, DateTime start,
			DateTime end, double latitude, double longitude, string primaryWeatherSource);
	}
}

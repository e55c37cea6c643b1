/*
 * Asks the hourly weather provider for a field's readings over a date range, at the given
 * coordinates and primary data source. It throws when the server reports no success. Otherwise it
 * maps each returned reading into an HourlyWeather and returns them sorted by observation time.
 * The injected provider is the only state the loader holds.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.WaterModel
{
	/// <summary>
	/// Loads a field's hourly weather from the server's weather details for the field and turns
	/// each reported hour into an HourlyWeather, in time order.
	/// </summary>
	[SRDISingletonAsInterfaces]
	public class HourlyWeatherCollectionLoader : IHourlyWeatherCollectionLoader
	{
		private readonly IHourlyWeather_Provider _hourlyWeatherProvider;

		public HourlyWeatherCollectionLoader(IHourlyWeather_Provider hourlyWeatherProvider)
		{
			_hourlyWeatherProvider = hourlyWeatherProvider;
		}

		public async Task<HourlyWeatherCollection> LoadWeatherDetailsCollectionForLocationAndDates(Guid fieldID, DateTime start, DateTime end, double lat, double lon, string primaryWeatherDataSource)
		{
			var result = await _hourlyWeatherProvider.GetWeatherDetailsForField_V2(fieldID, start, end, lat, lon, primaryWeatherDataSource).ConfigureAwait(false);
			// A null response, a missing Result and Success false all end here. The server's
			// message, when there is one, is appended to the exception text.
			if (result?.Result == null || !result.Result.Success)
			{
				throw new Exception($"The weather details for the field could not be loaded from the server. {result?.Result?.Message}");
			}

			var retval = new HourlyWeatherCollection();
			// Readings are sorted by ObservationDT before mapping, so the collection is in time
			// order whatever order the server sent them in.
			retval.AddRange(result.Result.WeatherDetails.OrderBy(d => d.ObservationDT).Select(ToHourlyWeather));
			return retval;
		}

		/// <summary>
		/// A missing high or low temperature takes the hour's temperature; a missing rain reading
		/// counts as no rain.
		/// </summary>
		private static HourlyWeather ToHourlyWeather(ServerSync_WeatherDetail_V2 d)
		{
			// Wind, humidity, solar radiation and the twelve soil moisture readings are copied as
			// they are. A NaN from the server stays NaN, which HourlyWeather treats as a missing
			// reading.
			return new HourlyWeather
			{
				IntervalDateTime = d.ObservationDT,
				MaxTemp_degC = float.IsNaN(d.HighTemp__degC) ? d.Temp__degC : d.HighTemp__degC,
				MinTemp_degC = float.IsNaN(d.LowTemp__degC) ? d.Temp__degC : d.LowTemp__degC,
				Precipitation_mm = float.IsNaN(d.Precipitation__mm) ? 0 : d.Precipitation__mm,
				WindSpeed_km_per_h = d.Wind__km_per_h,
				Humidity_percentage = d.Humidity__percentage,
				SolarRadiation_w_per_m2 = d.SolarRadiation__w_per_m2,
				SoilMoisture01__percentage = d.SoilMoisture01__percentage,
				SoilMoisture02__percentage = d.SoilMoisture02__percentage,
				SoilMoisture03__percentage = d.SoilMoisture03__percentage,
				SoilMoisture04__percentage = d.SoilMoisture04__percentage,
				SoilMoisture05__percentage = d.SoilMoisture05__percentage,
				SoilMoisture06__percentage = d.SoilMoisture06__percentage,
				SoilMoisture07__percentage = d.SoilMoisture07__percentage,
				SoilMoisture08__percentage = d.SoilMoisture08__percentage,
				SoilMoisture09__percentage = d.SoilMoisture09__percentage,
				SoilMoisture10__percentage = d.SoilMoisture10__percentage,
				SoilMoisture11__percentage = d.SoilMoisture11__percentage,
				SoilMoisture12__percentage = d.SoilMoisture12__percentage
			};
		}
	}
}

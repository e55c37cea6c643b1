/*
 * Loads hourly weather for a field once per args and writes diagnostics snapshots before and after
 * interpolating missing values and calculating shortwave radiation. It then stores both the hourly
 * collection and a derived daily collection back on args. Daily values come from grouping hours by
 * calendar date and keeping only complete 24-hour days. A separate public method turns hourly data
 * into per-day records for a QualeVex request, summing hourly reference evapotranspiration with
 * each hour's calculation seeded from the previous hour's result.
 */
using CoordinateSharp;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.QualeVex;
using Microsoft.Extensions.Logging;
using Scrutor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel
{
	[SRDISingleton]
	public class HydrologyMaps_Generator_WeatherDetailsLoader
	{
		private readonly ILogger<HydrologyMaps_Generator_WeatherDetailsLoader> _logger;
		private readonly IHourlyWeatherCollectionLoader _hourlyWeatherCollectionLoader;
		private readonly IHourlyWeatherCollection_MissingDataInterpolator _missingDataInterpolator;
		private readonly QualeVexDiagnosticsDirectory_WeatherDetailsWriter _qualeVexDiagnosticsDirectoryWeatherDetailsWriter;
		private readonly HourlyWeatherCollectionShortwaveRadiationCalculator _hourlyWeatherCollectionShortwaveRadiationCalculator;
		
		public HydrologyMaps_Generator_WeatherDetailsLoader(
			ILogger<HydrologyMaps_Generator_WeatherDetailsLoader> logger,
			IHourlyWeatherCollectionLoader hourlyWeatherCollectionLoader,
			IHourlyWeatherCollection_MissingDataInterpolator missingDataInterpolator,
			QualeVexDiagnosticsDirectory_WeatherDetailsWriter qualeVexDiagnosticsDirectoryWeatherDetailsWriter,
			HourlyWeatherCollectionShortwaveRadiationCalculator hourlyWeatherCollectionShortwaveRadiationCalculator)
		{
			_logger = logger;
			_hourlyWeatherCollectionLoader = hourlyWeatherCollectionLoader;
			_missingDataInterpolator = missingDataInterpolator;
			_qualeVexDiagnosticsDirectoryWeatherDetailsWriter = qualeVexDiagnosticsDirectoryWeatherDetailsWriter;
			_hourlyWeatherCollectionShortwaveRadiationCalculator = hourlyWeatherCollectionShortwaveRadiationCalculator;
		}

		/// <summary>
		/// Args act as the cache: the method returns at once if hourly weather is already set, so
		/// daily weather is derived only on the first call.
		/// </summary>
		public async Task LoadWeatherDetailsIfTheyArentAlreadyLoaded(HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo)
		{
			if (args.HourlyWeather != null)
			{
				return;
			}


			HourlyWeatherCollection hourlyWeather = null;
			// Fetched from the model start date through the season end used in calculation, at the
			// field hydrology's coordinates and from its primary weather data source.
			hourlyWeather = await _hourlyWeatherCollectionLoader.LoadWeatherDetailsCollectionForLocationAndDates(
					hydrologyMapFieldInfo.Field.FieldID,
					args.ModelStartDate,
					args.FarmingSeasonEndToUseInCalculation,
					hydrologyMapFieldInfo.FieldHydrology.Lat,
					hydrologyMapFieldInfo.FieldHydrology.Lon,
					hydrologyMapFieldInfo.FieldHydrology.PrimaryWeatherDataSource)
				.ConfigureAwait(false);


			// Written with an empty suffix before interpolation and radiation, and again with
			// AfterInterpolation afterwards, so the diagnostics directory holds a before and an
			// after view.
			_qualeVexDiagnosticsDirectoryWeatherDetailsWriter.WriteHourlyWeatherCollection(args.QualeVexDiagnosticsDirectory, hourlyWeather, "");



			_missingDataInterpolator.FillInMissingWeatherData(hourlyWeather);





			// Uses the field's latitude and altitude; the altitude is NaN unless the field info
			// was given one.
			_hourlyWeatherCollectionShortwaveRadiationCalculator.CalculateShortwaveRadiation(hourlyWeather, hydrologyMapFieldInfo.FieldHydrology.Lat, hydrologyMapFieldInfo.AltitudeInMeters);

			_qualeVexDiagnosticsDirectoryWeatherDetailsWriter.WriteHourlyWeatherCollection(args.QualeVexDiagnosticsDirectory, hourlyWeather, "AfterInterpolation");


			args.HourlyWeather = hourlyWeather;
			// Daily values are derived after radiation is calculated, because daily solar
			// radiation is built from each hour's GetSolarRadiation.
			args.DailyWeather = ConvertHourlyWeatherToDaily(hourlyWeather);
		}



		/// <summary>
		/// Groups hours by calendar date in order of first appearance and aggregates each complete
		/// day into one DailyWeather; a day with any count other than 24 is skipped.
		/// </summary>
		private DailyWeatherCollection ConvertHourlyWeatherToDaily(HourlyWeatherCollection hourlyWeatherCollection)
		{
			var retval = new DailyWeatherCollection();

			//concat the hourly weather data per day. 
			var hourlyWeatherGroupedByDate = from w in hourlyWeatherCollection
				group w by new DateTime(w.IntervalDateTime.Year, w.IntervalDateTime.Month, w.IntervalDateTime.Day);
			
			// Advances for every date group, skipped or not, so with record counts of 24, 23 and
			// 24 the two daily entries get indexes 0 and 2.
			var doyIndex = 0;
			foreach (var hourlyWeatherGroup in hourlyWeatherGroupedByDate)
			{
				if (hourlyWeatherGroup.Count() == 24)
				{
					double? maxTemp = null;
					double? minTemp = null;
					var totalPrecip = 0d;
					var avgWindSpeed = 0d;
					double? maxHumidity = null;
					double? minHumidity = null;
					var totalSolarRad = 0d;
					var avgNetRad = 0d;
					var avgSM01 = 0d;
					var avgSM02 = 0d;
					var avgSM03 = 0d;
					var avgSM04 = 0d;
					var avgSM05 = 0d;
					var avgSM06 = 0d;
					var avgSM07 = 0d;
					var avgSM08 = 0d;
					var avgSM09 = 0d;
					var avgSM10 = 0d;
					var avgSM11 = 0d;
					var avgSM12 = 0d;

					foreach (var hourlyWeather in hourlyWeatherGroup)
					{
						// The nullable running maximum and minimum start empty, so the first hour
						// sets them whatever its sign.
						maxTemp = maxTemp == null || maxTemp < hourlyWeather.MaxTemp_degC ? hourlyWeather.MaxTemp_degC : maxTemp;
						minTemp = minTemp == null || minTemp > hourlyWeather.MinTemp_degC ? hourlyWeather.MinTemp_degC : minTemp;
						totalPrecip += hourlyWeather.Precipitation_mm;
						avgWindSpeed += hourlyWeather.WindSpeed_km_per_h;
						maxHumidity = maxHumidity == null || maxHumidity < hourlyWeather.Humidity_percentage ? hourlyWeather.Humidity_percentage : maxHumidity;
						minHumidity = minHumidity == null || minHumidity > hourlyWeather.Humidity_percentage ? hourlyWeather.Humidity_percentage : minHumidity;
						totalSolarRad += hourlyWeather.GetSolarRadiation();
						avgNetRad += avgNetRad;
						avgSM01 += hourlyWeather.SoilMoisture01__percentage;
						avgSM02 += hourlyWeather.SoilMoisture02__percentage;
						avgSM03 += hourlyWeather.SoilMoisture03__percentage;
						avgSM04 += hourlyWeather.SoilMoisture04__percentage;
						avgSM05 += hourlyWeather.SoilMoisture05__percentage;
						avgSM06 += hourlyWeather.SoilMoisture06__percentage;
						avgSM07 += hourlyWeather.SoilMoisture07__percentage;
						avgSM08 += hourlyWeather.SoilMoisture08__percentage;
						avgSM09 += hourlyWeather.SoilMoisture09__percentage;
						avgSM10 += hourlyWeather.SoilMoisture10__percentage;
						avgSM11 += hourlyWeather.SoilMoisture11__percentage;
						avgSM12 += hourlyWeather.SoilMoisture12__percentage;
					}

					// Wind and solar sums are divided by 24 to give hourly means; for example, 24
					// hours at 10 km/h sum to 240 and average 10.
					avgWindSpeed /= 24d;
					totalSolarRad /= 24d;

					avgSM01 = GetSoilMoistureAverage(avgSM01);
					avgSM02 = GetSoilMoistureAverage(avgSM02);
					avgSM03 = GetSoilMoistureAverage(avgSM03);
					avgSM04 = GetSoilMoistureAverage(avgSM04);
					avgSM05 = GetSoilMoistureAverage(avgSM05);
					avgSM06 = GetSoilMoistureAverage(avgSM06);
					avgSM07 = GetSoilMoistureAverage(avgSM07);
					avgSM08 = GetSoilMoistureAverage(avgSM08);
					avgSM09 = GetSoilMoistureAverage(avgSM09);
					avgSM10 = GetSoilMoistureAverage(avgSM10);
					avgSM11 = GetSoilMoistureAverage(avgSM11);
					avgSM12 = GetSoilMoistureAverage(avgSM12);



					// If any extreme is still null after the loop, the whole conversion fails
					// rather than skipping the day.
					if (maxTemp == null || minTemp == null || minHumidity == null || maxHumidity == null)
					{
						throw new Exception("Weather data is missing hourly data for 24-hour period within the selected dates.");
					}

					var dailyWeather = new DailyWeather(
						doyIndex,
						hourlyWeatherGroup.Key,
						maxTemp.Value,
						minTemp.Value,
						totalPrecip,
						avgWindSpeed,
						minHumidity.Value,
						maxHumidity.Value,
						totalSolarRad,
						avgNetRad,
						avgSM01,
						avgSM02,
						avgSM03,
						avgSM04,
						avgSM05,
						avgSM06,
						avgSM07,
						avgSM08,
						avgSM09,
						avgSM10,
						avgSM11,
						avgSM12);

					retval.Add(dailyWeather);
				}

				doyIndex++;
			}

			return retval;

		}


		/// <summary>
		/// Divides a day's soil moisture sum by 24 and maps impossible results to NaN: a sum of 600
		/// gives 25, while a sum of 2424 gives 101 and so NaN; a NaN in any hour also yields NaN.
		/// </summary>
		private double GetSoilMoistureAverage(double totalSoilMositure)
		{
			int _numberOfHoursInDay = 24;
			double retval = totalSoilMositure / _numberOfHoursInDay; 

			if (double.IsNaN(retval) || retval < 0 || retval > 100)
			{
				return double.NaN;
			}

			return retval;
		}

		/// <summary>
		/// Hours are kept only when their date falls inside the day bounds built from startDate and
		/// endDate, and are then grouped by date.
		/// </summary>
		public List<WeatherDatumV1> FormatWeatherDataForQualeVexRequest(HourlyWeatherCollection hourlyWeather, double latitude, double longitude, double elevation, DateTime startDate, DateTime endDate)
		{
			Coordinate coordinateToUseInCalcs = new Coordinate(latitude, longitude);

			// Grouping the hourly weather data by date
			var groupedByDate = from w in hourlyWeather
								where w.IntervalDateTime.Date >= CRDateTimeHelper.StartOfDay(startDate.Date) && w.IntervalDateTime.Date <= CRDateTimeHelper.EndOfDay(endDate.Date)
								group w by w.IntervalDateTime.Date;
			var retval = new List<WeatherDatumV1>();


			// Iterating over each group (each date)
			foreach (var dateGroup in groupedByDate)
			{
				// Reset for each date, so the first hour of every day starts its reference
				// evapotranspiration chain from zero.
				var lastHourET_ref = 0.0;
				var totalET_ref = 0.0;
				// Processing each group (each date)


				foreach (HourlyWeather w in dateGroup)
				{
					// Each call returns the value to carry into the next hour along with this
					// hour's reference evapotranspiration, which is added to the daily total.
					var calc = ReferenceEvapotranspirationETref.Calculate(w, coordinateToUseInCalcs, lastHourET_ref, elevation);
					lastHourET_ref = calc.lastHourET_ref;

					var et_ref = calc.et_refStruct;
					totalET_ref += et_ref.Value;
				}



				var date = dateGroup.Key;
				double maxTemp = dateGroup.Max(w => w.MaxTemp_degC);
				double minTemp = dateGroup.Min(w => w.MinTemp_degC);
				var et_ref2 = totalET_ref;
				double totalPrecipitation = dateGroup.Sum(w => w.Precipitation_mm);
				double totalIrrigation = dateGroup.Sum(w => w.Irrigation_mm);


				// Precipitation and irrigation sums that come out NaN are sent as 0; temperatures
				// and ET_Ref are sent as computed.
				retval.Add(new WeatherDatumV1 
				{ 
					IntervalDateTime = date.ToString("yyyy/MM/dd"),
					MaxTemp_degC = maxTemp,
					MinTemp_degC = minTemp,
					ET_Ref = et_ref2,
					Precipitation_mm = double.IsNaN(totalPrecipitation) ? 0 : totalPrecipitation,
					Irrigation_mm = double.IsNaN(totalIrrigation) ? 0 : totalIrrigation	
				});
			}


			return retval;
		}
	}
}

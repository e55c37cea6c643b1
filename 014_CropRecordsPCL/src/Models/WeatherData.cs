/*
 * Two plain data types for weather. Measurement pairs a timestamp with one temperature.
 * WeatherData holds one station observation: the station name and id, its location, a timestamp
 * with date parts kept again as strings, nullable readings that each have a matching string flag,
 * extra nullable readings, and counters with a list of fallback notes. The types carry no logic,
 * so any rule about what the values mean lives in the code that fills and reads them.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
	public class Measurement
	{
		public DateTime DateTime { get; set; }
		public double Temperature { get; set; }
	}
	
	public class WeatherData
	{
		public string station_name { get; set; }
		public string climate_id { get; set; }
		public double latitude { get; set; }
		public double longitude { get; set; }
		public DateTime observation_dt { get; set; }
		public string date_year { get; set; }
		public string date_month { get; set; }
		public string date_day { get; set; }
		public string date_time { get; set; }
		
		/// <summary>
		/// Readings are nullable so a missing value shows as null instead of being read as a real
		/// zero; each is followed by its own flag string.
		/// </summary>
		public double? temp_degc { get; set; }
		public string temp_flag { get; set; }
		public double? dew_point_temp_degc { get; set; }
		public string dew_point_temp_flag { get; set; }
		public int? rel_humidity_percent { get; set; }
		public string rel_humidity_flag { get; set; }
		public double? precip_amount_mm { get; set; }
		public string precip_amount_flag { get; set; }
		public int? wind_dir_deg { get; set; }
		public string wind_dir_flag { get; set; }
		public int? wind_spd_kmh { get; set; }
		public string wind_spd_flag { get; set; }
		public double? visibility_km { get; set; }
		public string visibility_flag { get; set; }
		public double? stn_press_kpa { get; set; }
		public string stn_press_flag { get; set; }
		public double? hmdx { get; set; }
		public string hmdx_flag { get; set; }
		public double? wind_chill { get; set; }
		public string wind_chill_flag { get; set; }
		public string weather { get; set; }
		/// <summary>
		/// These readings have no flag partner, unlike the readings above them.
		/// </summary>
		public double? HighTemp__degC { get; set; }
		public double? LowTemp__degC { get; set; }
		public double? SolarRadiation__w_per_m2 { get; set; }
		public double? SoilMoisture01__percentage { get; set; }
		public double? SoilMoisture02__percentage { get; set; }
		public double? SoilMoisture03__percentage { get; set; }
		public double? SoilMoisture04__percentage { get; set; }
		public double? SoilMoisture05__percentage { get; set; }
		public double? SoilMoisture06__percentage { get; set; }
		public double? SoilMoisture07__percentage { get; set; }
		public double? SoilMoisture08__percentage { get; set; }
		public double? SoilMoisture09__percentage { get; set; }
		public double? SoilMoisture10__percentage { get; set; }
		public double? SoilMoisture11__percentage { get; set; }
		public double? SoilMoisture12__percentage { get; set; }

		public bool is_daily_interpolation { get; set; }
		
		/// <summary>
		/// Starts as an empty list so callers can add entries to a new instance without first
		/// creating the list.
		/// </summary>
		public List<string> fallbacks { get; set; } = new List<string>();
		/// <summary>
		/// Plain ints with no initializer, so they start at zero until set.
		/// </summary>
		public int daily_interpolation_count { get; set; }
		public int daily_propagation_count { get; set; }
		public int hourly_interpolation_count { get; set; }
	}
}

/*
 * Computes an hourly reference evapotranspiration from one hour of weather at a coordinate, using
 * a Penman-Monteith form with C_n = 37 and a C_d that differs between day and night. Calculate
 * first classifies the hour as day or night from solar hour angles. It then forms net radiation as
 * 0.77 of measured solar radiation minus longwave loss, soil heat flux, the psychrometric constant
 * from elevation, saturation and actual vapor pressure, and 2 m wind, and combines them.
 * Cloudiness f_cd is held in a static field, and the value used is returned so the caller can feed
 * it into the next hour.
 */
using CoordinateSharp;
using CropRecordsPCL.Helper;
using System.Linq;
using ValueOf;

namespace CropRecordsPCL.WaterModel
{
	public class ReferenceEvapotranspirationETref : ValueOf<double, ReferenceEvapotranspirationETref>
	{
		/// <summary>
		/// Written by R_nl during each Calculate call and returned as the tuple's second item. It
		/// is shared by every call.
		/// </summary>
		private static double f_cd;

		/// <summary>
		/// f_cd_previous should be the second value returned for the previous hour. Elevation
		/// enters the pressure formula and defaults to 500.
		/// </summary>
		public static (ReferenceEvapotranspirationETref et_refStruct, double lastHourET_ref) Calculate(HourlyWeather wd, Coordinate coordinate, double f_cd_previous, double elevation = 500)
		{
			// Day or night selects C_d (0.24 or 0.96) and the soil heat share (0.1 or 0.5 of R_n).
			bool daytime = isDaytime(wd.IntervalDateTime, coordinate);

			double delta = delta__kPa_per_degC(wd);  // calculated
			// This call sets the static f_cd through R_nl, so it must run before the return reads
			// that field.
			double R_n = R_n__MJ_per_m2_per_hour(wd, coordinate, elevation, daytime, f_cd_previous); // segmented
																									// using field values
			double G = G__MJ_per_m2_per_hour(R_n, daytime);
			double gamma = Gamma__kPa_per_degC(elevation); // field value  
			double T = wd.TMean__degC(); // field value
			double C_n = 37; // 37 from table? 
			double C_d = C_d__sec_per_m(daytime);
			double U_2 = U_2__m_per_s(wd); // with working calcs
			double e_s = e_s__T_Mean(wd); // with working calcs
			double e_a = e_a__kPa(wd); // field value from humidity

			// Each input is computed separately above, so the hour angle and time-zone lookup run
			// several times per call.
			ReferenceEvapotranspirationETref ret_val = From(
				(0.408 * delta * (R_n - G) + gamma * (C_n / (T + 273)) * U_2 * (e_s - e_a))
				/ (delta + gamma * (1 + C_d * U_2)));

			return (ret_val, f_cd);


		}

		/// <summary>
		/// Solar constant in MJ per m2 per hour.
		/// </summary>
		private static double SOLAR_CONSTANT__MJ_per_m2_per_hr = 4.92;

		private static double C_d__sec_per_m(bool isDaytime)
		{
			if (isDaytime)
			{
				return 0.24;
			}
			return 0.96;
		}

		private static double P__kPa(double elevation)
		{
			// Example: elevation 500 gives (289.75/293)^5.26 ≈ 0.943, so P ≈ 95.5 kPa and gamma ≈
			// 0.0635.
			return 101.3 * Math.Pow(((293.0 - 0.0065 * elevation) / 293.0), 5.26);
		}

		private static double Gamma__kPa_per_degC(double elevation)
		{
			return 0.000665 * P__kPa(elevation);
		}

		/// <summary>
		/// Slope of the saturation vapor pressure curve
		/// </summary>
		/// <return>kPa degC-1</return>
		private static double delta__kPa_per_degC(HourlyWeather wd)
		{
			double temperature__degC = wd.TMean__degC();


			// Example: at 20 °C, exp(1.3424) ≈ 3.828, and 2503·3.828/257.3² ≈ 0.145 kPa/°C.
			return 2503 * Math.Pow(Math.E, 17.27 * temperature__degC / (temperature__degC + 237.3)) / Math.Pow(temperature__degC + 237.3, 2);
		}

		private static double e_s__T_Mean(HourlyWeather wd)
		{
			double T = wd.TMean__degC();
			// Example: at 20 °C this gives 0.6108·3.828 ≈ 2.338 kPa.
			return 0.6108 * Math.Exp(17.27 * T / (T + 237.3));
		}

		/// <summary>
		/// Example: 60 % humidity at 20 °C gives 0.6·2.338 ≈ 1.40 kPa.
		/// </summary>
		private static double e_a__kPa(HourlyWeather wd)
		{
			// Humidity value already measured in "percentage" so /100 and do not need QA
			return wd.Humidity_percentage / 100 * e_s__T_Mean(wd);
		}

		private static double R_n__MJ_per_m2_per_hour(HourlyWeather wd, Coordinate coordinate, double elevation, bool daytime, double f_cd_previous)
		{
			double R_ns__MJ_per_m2_per_hour = ReferenceEvapotranspirationETref.R_ns__MJ_per_m2_per_hour(wd);
			double R_nl__MJ_per_m2_per_hour = ReferenceEvapotranspirationETref.R_nl__MJ_per_m2_per_hour(wd, coordinate, elevation, daytime, f_cd_previous);

			return R_ns__MJ_per_m2_per_hour - R_nl__MJ_per_m2_per_hour;
		}

		private static double R_ns__MJ_per_m2_per_hour(HourlyWeather wd)
		{
			return 0.77 * R_s__MJ_per_m2_per_hour(wd);
		}

		private static double R_nl__MJ_per_m2_per_hour(
			HourlyWeather wd, Coordinate coordinate, double elevation, bool daytime, double f_cd_previous)
		{
			// Despite the variable's name, this is true when the sun is within 15° of the horizon
			// or below it. In those hours the previous f_cd is reused instead of a new ratio.
			bool sunAboveHorizon = isSunWithin15DegOfHorizon(wd.IntervalDateTime, coordinate);

			// Stefan-Boltzmann constant per hour, in MJ m⁻² K⁻⁴.
			double sigma = 2.042 * Math.Pow(10, -10);
			f_cd = sunAboveHorizon ? f_cd_previous : f_cd__unitless(wd, coordinate, elevation);
			double e_a__kPa1 = e_a__kPa(wd);
			double Temperature__K = UnitConversion.ConvertUnits(wd.TMean__degC(), "c", "k");

			return sigma * f_cd * (0.34 - 0.14 * Math.Sqrt(e_a__kPa1)) * Math.Pow(Temperature__K, 4);
		}

		private static double f_cd__unitless(HourlyWeather wd, Coordinate coordinate, double elevation)
		{
			double R_s__MJ_per_m2_per_hour = ReferenceEvapotranspirationETref.R_s__MJ_per_m2_per_hour(wd);
			double R_so__MJ_per_m2_per_hour = ReferenceEvapotranspirationETref.R_so__MJ_per_m2_per_hour(wd, coordinate, elevation);

			// The ratio is clamped to [0.3, 1] before scaling, so the result lies between 0.055
			// and 1.0. Example: a ratio of 0.8 gives 1.35·0.8 − 0.35 = 0.73.
			double x = R_s__MJ_per_m2_per_hour / R_so__MJ_per_m2_per_hour;
			x = DoubleHelper.Clamp(x, 0.3, 1.0);

			return DoubleHelper.Clamp((1.35 * x) - 0.35, 0.05, 1.0);
		}

		private static double R_so__MJ_per_m2_per_hour(HourlyWeather wd, Coordinate coordinate, double elevation)
		{
			double z = elevation;
			double R_a = R_a__MJ_per_m2_per_hour(wd.IntervalDateTime, coordinate);

			// Example: elevation 500 gives a factor of 0.76 on R_a.
			return (0.75 + (2e-5 * z)) * R_a;
		}

		private static double R_a__MJ_per_m2_per_hour(DateTime dt, Coordinate coordinates)
		{
			double G_sc = SOLAR_CONSTANT__MJ_per_m2_per_hr; // Arbitrary from page 58 FAO 56; value appears to be too low (see working calculations tab)

			/*
			 * d_r is given as jday values, where Jan-1 is 1, Feb-1 is 32, Feb-28 is 59, etc.
			 */
			double D_r = dr__unitless(dt);

			double phi = coordinates.Latitude.ToRadians();

			/*
			 * Delta is given in radians 
			 */
			double delta = delta__radians(dt);

			/*
			 * w vals are given as jday values, but this time in radians.
			 */
			(double w_1, double w_2) = w_clamp__radians(
				w_1__radians(dt, coordinates),
				w_2__radians(dt, coordinates),
				w_s__radians(dt, coordinates));

			// Integrates extraterrestrial radiation between the clamped hour angles. When both
			// angles clamp to the same limit (sun down), the differences are 0 and R_a is 0.
			return (12.0 / Math.PI) * G_sc * D_r * (((w_2 - w_1) * Math.Sin(phi) * Math.Sin(delta)) + (Math.Cos(phi) * Math.Cos(delta) * (Math.Sin(w_2) - Math.Sin(w_1))));
		}

		private static double dr__unitless(DateTime dt)
		{
			double J = dt.DayOfYear;
			// Example: J = 1 gives ≈ 1.033, and J = 183 gives ≈ 0.967.
			return 1 + (0.033 * cos((2 * Math.PI / 365.0) * J));
		}

		private static double delta__radians(DateTime dt)
		{
			double J = dt.DayOfYear;

			// Example: J = 172 makes the argument ≈ π/2, which gives the maximum of 0.409 rad.
			return 0.409 * sin((2 * Math.PI / 365.0 * J) - 1.39);
		}

		private static double w_1__radians(DateTime dt, Coordinate coordinate)
		{
			// Offsets of π/24 (half an hour) make w_1 to w_2 span the hour centered on w.
			return w__radians(dt, coordinate) - (Math.PI / 24.0);
		}

		private static double w_2__radians(DateTime dt, Coordinate coordinate)
		{
			return w__radians(dt, coordinate) + (Math.PI / 24.0);
		}

		private static double w__radians(DateTime dt, Coordinate coordinate)
		{
			double t_1 = getMidpointOfPastHour(dt);
			// Time-zone centers and the field longitude are both measured in degrees west, from 0
			// to 360. Dividing their difference by 15 (0.06667) turns it into hours.
			double fieldTimeZone = FieldTimeZonesLoader.GetCenterOfCoordinateTimeZone(coordinate);
			double longitude = ConvertToWestLongitude(coordinate.Longitude.ToDouble());
			double sc = sc__hour(dt);

			// Example: at 14:00, t_1 = 13.5, and with equal longitudes and sc = 0, w = (π/12)·1.5
			// ≈ 0.393 rad.
			return ((Math.PI / 12.0) * (t_1 + (0.06667 * (fieldTimeZone - longitude)) + sc - 12));
		}

		private static (double, double) w_clamp__radians(double w_1, double w_2, double w_s)
		{
			// Limits each bound to [−w_s, w_s] so only the sunlit part of the hour counts. The
			// last step uses the raw w_2 only when the raw w_1 is larger, which these callers
			// never produce.
			double a = w_1 < -w_s ? -w_s : w_1;
			double b = w_2 < -w_s ? -w_s : w_2;

			a = w_1 > w_s ? w_s : a;
			b = w_2 > w_s ? w_s : b;

			a = w_1 > w_2 ? w_2 : a;

			return (a, b);
		}

		private static double sc__hour(DateTime dt)
		{
			var b = b__radians(dt);

			// Example: J = 81 gives b = 0, so sc = −0.1255 h.
			return (0.1645 * sin(2 * b)) - (0.1255 * cos(b)) - (0.025 * sin(b));
		}

		private static double b__radians(DateTime dt)
		{
			int jday = dt.DayOfYear;

			return ((2.0 * Math.PI) * (jday - 81.0)) / 364.0;
		}

		private static double w_s__radians(DateTime dt, Coordinate coordinates)
		{
			double phi = coordinates.Latitude.ToRadians();
			double delta = delta__radians(dt);

			// Math.Acos returns NaN when |−tanφ·tanδ| > 1. At the equator the result is acos(0) =
			// π/2.
			return arccos(-tan(phi) * tan(delta));
		}

		private static double G__MJ_per_m2_per_hour(double R_n, bool isDaytime)
		{
			return R_n * (isDaytime ? 0.1 : 0.5);
		}

		private static double U_2__m_per_s(HourlyWeather wd)
		{
			double z = 2.0;
			double windSpeed__m_per_s = UnitConversion.ConvertUnits(wd.WindSpeed_km_per_h, "km/h", "m/s");

			return ((windSpeed__m_per_s * 4.87)) / (ln(67.8 * z - 5.42));
		}

		/// <summary>
		/// Determines whether the sun is above the horizon, based on the sunset hour angle.
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		private static bool isDaytime(DateTime dt, CoordinateSharp.Coordinate coordinate)
		{
			// Daytime means w lies strictly between −w_s and w_s.
			var currentSunriseSetting = w_s__radians(dt, coordinate);
			var currentSunsetSetting = -currentSunriseSetting;
			var w = w__radians(dt, coordinate);
			if (w > currentSunsetSetting && w < currentSunriseSetting)
			{
				return true;
			}
			return false;
		}


		private static bool isSunWithin15DegOfHorizon(DateTime dt, CoordinateSharp.Coordinate coordinate)
		{
			// 0.261799 rad is 15°, and it shrinks the sunlit window at both ends.
			var offsetInRadians = 0.261799;
			var currentSunsetSetting = w_s__radians(dt, coordinate) - offsetInRadians;
			var currentSunriseSetting = -currentSunsetSetting;
			var w = w__radians(dt, coordinate);
			if (w > currentSunriseSetting && w < currentSunsetSetting)
			{
				return false;
			}
			return true;
		}

		// https://stackoverflow.com/questions/56035399/c-sharp-latitude-longitude-convert-east-longitude-to-west-longitude
		private static double ConvertToWestLongitude(double longitude)
		{
			// Example: −93 (west) → 93, and 10 (east) → 350.
			return longitude >= 0 ? (360 - longitude) : Math.Abs(longitude);
		}

		private static double cos(double input)
		{
			return Math.Cos(input);
		}

		private static double sin(double input)
		{
			return Math.Sin(input);
		}

		private static double tan(double input)
		{
			return Math.Tan(input);
		}

		private static double ln(double input)
		{
			return Math.Log(input);
		}

		private static double arccos(double input)
		{

			return Math.Acos(input);
		}

		private static double R_s__MJ_per_m2_per_hour(HourlyWeather wd)
		{
			// Scales by 0.0036 (3600·10⁻⁶), e.g. 500 → 1.8.
			return wd.GetSolarRadiation() * 0.0036;
		}

		private static double getMidpointOfPastHour(DateTime dt)
		{
			// Hour 0 wraps to 23.5, and hour 14 gives 13.5.
			double val = dt.Hour - 0.5;
			if (val < 0)
			{
				return 23.5;
			}
			return val;
		}

	}
}

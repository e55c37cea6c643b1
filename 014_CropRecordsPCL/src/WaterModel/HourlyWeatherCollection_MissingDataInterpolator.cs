namespace CropRecordsPCL.WaterModel
{
	/// <summary>
	/// Makes the hourly series complete: hours missing between the first and the last reading are
	/// added (with no rain), and missing temperatures, humidity and wind are interpolated in a
	/// straight line between the nearest hours that have them (or copied from the nearest one at
	/// either end). Solar radiation is left for the radiation calculation.
	/// </summary>
	[SRDISingletonAsInterfaces]
	public class HourlyWeatherCollection_MissingDataInterpolator : IHourlyWeatherCollection_MissingDataInterpolator
	{
		public void FillInMissingWeatherData(HourlyWeatherCollection hourlyWeatherCollection)
		{
			AddMissingHours(hourlyWeatherCollection);

			Interpolate(hourlyWeatherCollection, w => w.MaxTemp_degC, (w, v) => w.MaxTemp_degC = v);
			Interpolate(hourlyWeatherCollection, w => w.MinTemp_degC, (w, v) => w.MinTemp_degC = v);
			Interpolate(hourlyWeatherCollection, w => w.Humidity_percentage, (w, v) => w.Humidity_percentage = v);
			Interpolate(hourlyWeatherCollection, w => w.WindSpeed_km_per_h, (w, v) => w.WindSpeed_km_per_h = v);
		}

		private static void AddMissingHours(HourlyWeatherCollection hourlyWeatherCollection)
		{
			hourlyWeatherCollection.Sort((a, b) => a.IntervalDateTime.CompareTo(b.IntervalDateTime));
			for (int i = 1; i < hourlyWeatherCollection.Count; i++)
			{
				var expectedHour = hourlyWeatherCollection[i - 1].IntervalDateTime.AddHours(1);
				if (hourlyWeatherCollection[i].IntervalDateTime > expectedHour)
				{
					hourlyWeatherCollection.Insert(i, new HourlyWeather { IntervalDateTime = expectedHour, WindSpeed_km_per_h = double.NaN });
				}
			}
		}

		private static void Interpolate(HourlyWeatherCollection hours, Func<HourlyWeather, double> get, Action<HourlyWeather, double> set)
		{
			int previousKnown = -1;
			for (int i = 0; i < hours.Count; i++)
			{
				if (!double.IsNaN(get(hours[i])))
				{
					previousKnown = i;
					continue;
				}

				int nextKnown = hours.FindIndex(i, w => !double.IsNaN(get(w)));
				if (previousKnown < 0 && nextKnown < 0)
					return;

				if (previousKnown < 0)
					set(hours[i], get(hours[nextKnown]));
				else if (nextKnown < 0)
					set(hours[i], get(hours[previousKnown]));
				else
				{
					double before = get(hours[previousKnown]), after = get(hours[nextKnown]);
					set(hours[i], before + (after - before) * (i - previousKnown) / (nextKnown - previousKnown));
				}
			}
		}
	}
}

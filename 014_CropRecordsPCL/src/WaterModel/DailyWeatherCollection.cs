namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// The daily weather of a field over the modelled period, in date order.
    /// </summary>
    public class DailyWeatherCollection : List<DailyWeather>
    {
        /// <summary>
        /// The weather of model day 'interval' (day 1 is the first loaded day), or null when that
        /// day had no complete weather.
        /// </summary>
        public DailyWeather? GetWeatherDetailsForThisInterval(int interval)
        {
            return Find(x => x.DayIndex == interval - 1);
        }

        /// <summary>
        /// The weather of the given calendar date, or null when there is none.
        /// </summary>
        public DailyWeather? GetWeatherByDate(DateTime date)
        {
            return Find(x => x.IntervalDateTime.Date == date.Date);
        }
    }
}

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// The hourly weather of a field over the modelled period, in time order.
    /// </summary>
    public class HourlyWeatherCollection : List<HourlyWeather>
    {
        /// <summary>
        /// The hours that fall on the given day of the given year.
        /// </summary>
        public List<HourlyWeather> GetWeatherDetailsForDayOfYear(int dayOfYear, int year)
        {
            return this.Where(w => w.IntervalDateTime.Year == year && w.IntervalDateTime.DayOfYear == dayOfYear).ToList();
        }
    }
}

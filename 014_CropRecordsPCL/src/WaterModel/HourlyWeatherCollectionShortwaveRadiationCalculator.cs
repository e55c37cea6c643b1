/*
 * Fills each hour whose solar radiation is NaN using ShortwaveRadiationCalculator's Annandale
 * estimate for the interior region. The estimate takes the day of year, the hour, and the lowest
 * and highest temperature of that hour's calendar date. Hours that already have radiation are left
 * unchanged.
 */
using CropRecordsPCL.WaterModel.ShortwaveRadiation;

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// Fills in the solar radiation of hours that have none, from the day's temperature range
    /// (Annandale, interior region) at the field's latitude and altitude.
    /// </summary>
    [SRDISingleton]
    public class HourlyWeatherCollectionShortwaveRadiationCalculator
    {
        private readonly ShortwaveRadiationCalculator _shortwaveRadiationCalculator;

        public HourlyWeatherCollectionShortwaveRadiationCalculator(ShortwaveRadiationCalculator shortwaveRadiationCalculator)
        {
            _shortwaveRadiationCalculator = shortwaveRadiationCalculator;
        }

        public void CalculateShortwaveRadiation(HourlyWeatherCollection hourlyWeather, double latitude, double altitude__m)
        {
            // The calculator takes latitude in radians. For example, 30 degrees becomes 30 × π /
            // 180 ≈ 0.5236.
            double latitude__radians = latitude * Math.PI / 180;
            foreach (var day in hourlyWeather.GroupBy(w => w.IntervalDateTime.Date))
            {
                // The minimum and maximum are taken over every hour of the date, including hours
                // with measured radiation, so all filled hours of one day share the same
                // temperature range.
                double minTemp = day.Min(w => w.MinTemp_degC);
                double maxTemp = day.Max(w => w.MaxTemp_degC);
                foreach (var hour in day.Where(w => double.IsNaN(w.SolarRadiation_w_per_m2)))
                {
                    hour.SolarRadiation_w_per_m2 = _shortwaveRadiationCalculator.QsiH_MeanDailyQsi_Annandale(AnnandaleRegion.Interior,
                        latitude__radians, altitude__m, day.Key.DayOfYear, hour.IntervalDateTime.Hour, minTemp, maxTemp);
                }
            }
        }
    }
}

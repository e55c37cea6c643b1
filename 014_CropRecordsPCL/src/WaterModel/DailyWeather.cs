namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// One day of weather summarised from its 24 hours: temperature and humidity range, rain
    /// total, mean wind, mean solar radiation and the mean soil moisture of each probe depth.
    /// </summary>
    public class DailyWeather
    {
        public DailyWeather(int dayIndex, DateTime intervalDateTime, double maxTemp_degC, double minTemp_degC,
            double precipitation_mm, double windSpeed_km_per_h, double minHumidity_percentage, double maxHumidity_percentage,
            double solarRadiation_w_per_m2, double netRadiation, params double[] soilMoistures__percentage)
        {
            DayIndex = dayIndex;
            IntervalDateTime = intervalDateTime;
            MaxTemp_degC = maxTemp_degC;
            MinTemp_degC = minTemp_degC;
            Precipitation_mm = precipitation_mm;
            WindSpeed_km_per_h = windSpeed_km_per_h;
            MinHumidity_percentage = minHumidity_percentage;
            MaxHumidity_percentage = maxHumidity_percentage;
            SolarRadiation_w_per_m2 = solarRadiation_w_per_m2;
            NetRadiation = netRadiation;
            SoilMoistures__percentage = soilMoistures__percentage;
        }

        public int DayIndex { get; set; }
        public DateTime IntervalDateTime { get; set; }
        public double MaxTemp_degC { get; set; }
        public double MinTemp_degC { get; set; }
        public double Precipitation_mm { get; set; }
        public double Irrigation_mm { get; set; }
        public double WindSpeed_km_per_h { get; set; }
        public double MinHumidity_percentage { get; set; }
        public double MaxHumidity_percentage { get; set; }
        public double SolarRadiation_w_per_m2 { get; set; }
        public double NetRadiation { get; set; }
        public double[] SoilMoistures__percentage { get; set; }

        /// <summary>
        /// The day's soil moisture readings keyed by sensor depth in centimetres (probe sensors 01
        /// to 12 sit every 10 cm from 10 cm down); sensors with no reading (NaN) are left out.
        /// </summary>
        public Dictionary<int, double> GetSoilMoistures()
        {
            var retval = new Dictionary<int, double>();
            for (int i = 0; i < SoilMoistures__percentage.Length; i++)
            {
                if (!double.IsNaN(SoilMoistures__percentage[i]))
                {
                    retval[(i + 1) * 10] = SoilMoistures__percentage[i];
                }
            }
            return retval;
        }
    }
}

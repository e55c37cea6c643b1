namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// One hour of weather at a field: temperatures, rain, wind, humidity, solar radiation and the
    /// soil moisture of up to twelve probe depths. Missing readings are NaN.
    /// </summary>
    public class HourlyWeather
    {
        public DateTime IntervalDateTime { get; set; }
        public double MaxTemp_degC { get; set; } = double.NaN;
        public double MinTemp_degC { get; set; } = double.NaN;
        public double Precipitation_mm { get; set; }
        public double Irrigation_mm { get; set; }
        public double WindSpeed_km_per_h { get; set; }
        public double Humidity_percentage { get; set; } = double.NaN;
        /// <summary>
        /// Shortwave radiation; NaN until measured or calculated.
        /// </summary>
        public double SolarRadiation_w_per_m2 { get; set; } = double.NaN;
        public double SoilMoisture01__percentage { get; set; } = double.NaN;
        public double SoilMoisture02__percentage { get; set; } = double.NaN;
        public double SoilMoisture03__percentage { get; set; } = double.NaN;
        public double SoilMoisture04__percentage { get; set; } = double.NaN;
        public double SoilMoisture05__percentage { get; set; } = double.NaN;
        public double SoilMoisture06__percentage { get; set; } = double.NaN;
        public double SoilMoisture07__percentage { get; set; } = double.NaN;
        public double SoilMoisture08__percentage { get; set; } = double.NaN;
        public double SoilMoisture09__percentage { get; set; } = double.NaN;
        public double SoilMoisture10__percentage { get; set; } = double.NaN;
        public double SoilMoisture11__percentage { get; set; } = double.NaN;
        public double SoilMoisture12__percentage { get; set; } = double.NaN;

        /// <summary>
        /// Mean of the hour's maximum and minimum temperature.
        /// </summary>
        public double TMean__degC()
        {
            return (MaxTemp_degC + MinTemp_degC) / 2;
        }

        public double GetSolarRadiation()
        {
            return SolarRadiation_w_per_m2;
        }
    }
}

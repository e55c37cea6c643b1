/*
 * One row of the weather grid, holding the values as public fields, with properties tagged
 * ListColumn giving display order, caption, width and read-only status. Each property reads and
 * writes its matching field and raises a change notification only when set through the property.
 * Fields without a property, such as Temp__degC and the soil moisture values, carry no ListColumn
 * attribute, and unset values stay NaN or DateTime.MinValue.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class WeatherDetailsRow : ViewModelBase
    {
        [ListColumn(0, Caption = "\n\nTime", Width = 135, IsEditable = false)]
        public string DT
        {
            // Shows only the hour; 14:37 on 3 May 2023 reads "May 03, 2023 02:00 PM", with month
            // name and AM/PM taken from the current culture.
            get => ObservationDT.ToString("MMMM dd, yyyy hh:00 tt");
            set
            {
                // Parsed with Convert.ToDateTime in the current culture, so text in another
                // culture's format can throw.
                ObservationDT = Convert.ToDateTime(value);
                RaisePropertyChanged(nameof(DT));
            }
        }
        /// <summary>
        /// Written directly by FillInWeatherDetailsWithResult; assigning the field raises no change
        /// for DT.
        /// </summary>
        public DateTime ObservationDT = DateTime.MinValue;

        /// <summary>
        /// As with every property here, assigning the backing field directly, as the view model
        /// does for each value, raises no change notification.
        /// </summary>
        [ListColumn(1, Caption = "High\nTemp\ndegC", Width = 56, IsEditable = false)]
        public float HighTemp
        {
            get => HighTemp__degC;
            set
            {
                HighTemp__degC = value;
                RaisePropertyChanged(nameof(HighTemp));
            }
        }
        /// <summary>
        /// NaN marks a value the server did not fill.
        /// </summary>
        public float HighTemp__degC = float.NaN;

        /// <summary>
        /// Filled from the server but shown in no column and not written to the CSV.
        /// </summary>
        public float Temp__degC = float.NaN;

        [ListColumn(2, Caption = "Low\nTemp\ndegC", Width = 56, IsEditable = false)]
        public float LowTemp
        {
            get => LowTemp__degC;
            set
            {
                LowTemp__degC = value;
                RaisePropertyChanged(nameof(LowTemp));
            }
        }
        public float LowTemp__degC = float.NaN;

        [ListColumn(3, Caption = "Humidity\n\n%RH", Width = 76, IsEditable = false)]
        public float Humidity
        {
            get => Humidity__percentage;
            set
            {
                Humidity__percentage = value;
                RaisePropertyChanged(nameof(Humidity));
            }
        }
        public float Humidity__percentage = float.NaN;

        [ListColumn(4, Caption = "Precipitation\n\nmm", Width = 80, IsEditable = false)]
        public float Precipitation
        {
            get => Precipitation__mm;
            set
            {
                Precipitation__mm = value;
                RaisePropertyChanged(nameof(Precipitation));
            }
        }
        public float Precipitation__mm = float.NaN;

        [ListColumn(5, Caption = "Solar\nRadiation\nw per m2", Width = 80, IsEditable = false)]
        public float SolarRadiation
        {
            get => SolarRadiation__w_per_m2;
            set
            {
                SolarRadiation__w_per_m2 = value;
                RaisePropertyChanged(nameof(SolarRadiation));
            }
        }
        public float SolarRadiation__w_per_m2 = float.NaN;

        [ListColumn(6, Caption = "Wind\nkm\nper hr", Width = 56, IsEditable = false)]
        public float Wind
        {
            get => Wind__km_per_h;
            set
            {
                Wind__km_per_h = value;
                RaisePropertyChanged(nameof(Wind));
            }
        }
        public float Wind__km_per_h = float.NaN;

        /// <summary>
        /// Soil moisture fields are doubles and are not filled by FillInWeatherDetailsWithResult,
        /// so they stay NaN.
        /// </summary>
        public double SoilMoisture01__percentage = double.NaN;

        public double SoilMoisture02__percentage = double.NaN;

        public double SoilMoisture03__percentage = double.NaN;

        public double SoilMoisture04__percentage = double.NaN;

        public double SoilMoisture05__percentage = double.NaN;

        public double SoilMoisture06__percentage = double.NaN;

        public double SoilMoisture07__percentage = double.NaN;

        public double SoilMoisture08__percentage = double.NaN;

        public double SoilMoisture09__percentage = double.NaN;

        public double SoilMoisture10__percentage = double.NaN;

        public double SoilMoisture11__percentage = double.NaN;

        public double SoilMoisture12__percentage = double.NaN;

    }
}

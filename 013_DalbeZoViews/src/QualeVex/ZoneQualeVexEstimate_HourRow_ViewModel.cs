/*
 * Holds one row of an hourly water-estimate table as display strings for a WPF view. LoadData
 * takes a DailyWaterEstimate, formats each value into text and assigns it through the matching
 * property. Each setter stores the text and raises a change notification so bound cells refresh.
 * Until LoadData runs, every text field reads as an empty string. The zone view model in this
 * namespace creates one instance per hourly estimate, passing its own app, and calls LoadData
 * right after construction.
 */
using BitFaster.Caching;
using CropRecordsPCL;
using CropRecordsPCL.WaterModel.WaterEstimates;
using CropRecordsWPF;
using System;
using System.Printing;
using System.Windows;
using System.Windows.Markup;

namespace DalbeZo.Views.QualeVex
{
    [SRDITransient]
    public class ZoneQualeVexEstimate_HourRow_ViewModel : ViewModelBase
    {

        #region Properties
        /// <summary>
        /// Every backing field starts as an empty string rather than null, so bound cells show
        /// blank text before LoadData is called.
        /// </summary>
        private string _index = "";
        private string _intervalDate = "";
        private string _maxTemp_degC = "";
        private string _minTemp_degC = "";
        private string _precipitation_mm = "";
        private string _windSpeed_km_per_h = "";
        private string _humidity_percentage = "";
        private string _solarRadiation_w_per_m2 = "";
        private string _irrigation_mm = "";
        private string _interpolatedWeather = "";
        private string _de_i_mm = "";
        private string _VMC_mm = "";
        private string _zr_Factor__m = "";
        private string _zr_Adj__m = "";
        private string _storagePot__mm = "";
        private string _vmc_At_Field_Capacity__mm = "";
        private string _infiltration_Potential__mm = "";
        private string _storageActual__mm = "";
        private string _etcAdj__mm_per_hr = "";
        private string _vmc_At_Permanent_Wilting_Point__mm = "";
        private string _raw_TotalSoFar__mm = "";
        private string _cropGrowthStage = "";
        /// <summary>
        /// Reference to the estimate most recently passed to LoadData; the displayed strings are
        /// snapshots formatted at load time and do not follow later changes to that object.
        /// </summary>
        private DailyWaterEstimate _dailyWaterEstimate;

        /// <summary>
        /// Every property follows this pattern. The setter stores the value with no equality check,
        /// so each assignment raises a notification even when the text is unchanged. The name
        /// literal handed to RaisePropertyChanged must match the property name for bindings to
        /// refresh.
        /// </summary>
        public string Index
        {
            get { return _index; }
            set
            {
                _index = value;
                RaisePropertyChanged("Index");
            }
        }
        public string IntervalDate
        {
            get { return _intervalDate; }
            set
            {
                _intervalDate = value;
                RaisePropertyChanged("IntervalDate");
            }
        }
        public string MaxTemp_degC
        {
            get { return _maxTemp_degC; }
            set
            {
                _maxTemp_degC = value;
                RaisePropertyChanged("MaxTemp_degC");
            }
        }
        public string MinTemp_degC
        {
            get { return _minTemp_degC; }
            set
            {
                _minTemp_degC = value;
                RaisePropertyChanged("MinTemp_degC");
            }
        }
        public string Precipitation_mm
        {
            get { return _precipitation_mm; }
            set
            {
                _precipitation_mm = value;
                RaisePropertyChanged("Precipitation_mm");
            }
        }
        public string WindSpeed_km_per_h
        {
            get { return _windSpeed_km_per_h; }
            set
            {
                _windSpeed_km_per_h = value;
                RaisePropertyChanged("WindSpeed_km_per_h");
            }
        }
        public string Humidity_percentage
        {
            get { return _humidity_percentage; }
            set
            {
                _humidity_percentage = value;
                RaisePropertyChanged("Humidity_percentage");
            }
        }
        public string SolarRadiation_w_per_m2
        {
            get { return _solarRadiation_w_per_m2; }
            set
            {
                _solarRadiation_w_per_m2 = value;
                RaisePropertyChanged("SolarRadiation_w_per_m2");
            }
        }
        public string Irrigation_mm
        {
            get { return _irrigation_mm; }
            set
            {
                _irrigation_mm = value;
                RaisePropertyChanged("Irrigation_mm");
            }
        }

        public string InterpolatedWeather
        {
            get { return _interpolatedWeather; }
            set
            {
                _interpolatedWeather = value;
                RaisePropertyChanged("InterpolatedWeather");
            }
        }

        public string De_i_mm
        {
            get { return _de_i_mm; }
            set
            {
                _de_i_mm = value;
                RaisePropertyChanged("De_i_mm");
            }
        }

        public string VMC_mm
        {
            get { return _VMC_mm; }
            set
            {
                _VMC_mm = value;
                RaisePropertyChanged("VMC_mm");
            }
        }

        public string Zr_Factor__m
        {
            get { return _zr_Factor__m; }
            set
            {
                _zr_Factor__m = value;
                RaisePropertyChanged("Zr_Factor__m");
            }
        }

        public string Zr_Adj__m
        {
            get { return _zr_Adj__m; }
            set
            {
                _zr_Adj__m = value;
                RaisePropertyChanged("Zr_Adj__m");
            }
        }

        public string StoragePot__mm
        {
            get { return _storagePot__mm; }
            set
            {
                _storagePot__mm = value;
                RaisePropertyChanged("StoragePot__mm");
            }
        }

        public string VMC_At_Field_Capacity__mm
        {
            get { return _vmc_At_Field_Capacity__mm; }
            set
            {
                _vmc_At_Field_Capacity__mm = value;
                RaisePropertyChanged("VMC_At_Field_Capacity__mm");
            }
        }

        public string Infiltration_Potential__mm
        {
            get { return _infiltration_Potential__mm; }
            set
            {
                _infiltration_Potential__mm = value;
                RaisePropertyChanged("Infiltration_Potential__mm");
            }
        }

        public string StorageActual__mm
        {
            get { return _storageActual__mm; }
            set
            {
                _storageActual__mm = value;
                RaisePropertyChanged("StorageActual__mm");
            }
        }

        public string EtcAdj__mm_per_hr
        {
            get { return _etcAdj__mm_per_hr; }
            set
            {
                _etcAdj__mm_per_hr = value;
                RaisePropertyChanged("EtcAdj__mm_per_hr");
            }
        }

        public string VMC_At_Permanent_Wilting_Point__mm
        {
            get { return _vmc_At_Permanent_Wilting_Point__mm; }
            set
            {
                _vmc_At_Permanent_Wilting_Point__mm = value;
                RaisePropertyChanged("VMC_At_Permanent_Wilting_Point__mm");
            }
        }

        public string RAW_TotalSoFar__mm
        {
            get { return _raw_TotalSoFar__mm; }
            set
            {
                _raw_TotalSoFar__mm = value;
                RaisePropertyChanged("RAW_TotalSoFar__mm");
            }
        }

        /// <summary>
        /// Unlike the numeric properties, this text is taken from the estimate as-is, with no
        /// formatting applied in LoadData.
        /// </summary>
        public string CropGrowthStage
        {
            get { return _cropGrowthStage; }
            set
            {
                _cropGrowthStage = value;
                RaisePropertyChanged("CropGrowthStage");
            }
        }

        #endregion

        #region Life Stuff
        /// <summary>
        /// The header text is the same as the zone view model's; WPFViewType points at the hour row
        /// view.
        /// </summary>
        public ZoneQualeVexEstimate_HourRow_ViewModel(CropRecordsApp app)
        {
            App = app;
            HeaderText = "ZoneWaterEstimate";
        }
        #endregion

        #region Passthroughs

        public override Type WPFViewType()
        {
            return typeof(ZoneQualeVexEstimate_HourRow_View);
        }

        #endregion

        #region Load Methods
        /// <summary>
        /// Copies one estimate into all of the display properties, so calling it again on the same
        /// row overwrites everything shown. A null argument throws NullReferenceException at the
        /// Index read, after the field has already been set to null.
        /// </summary>
        public void LoadData(DailyWaterEstimate dailyWaterEstimate)
        {
            _dailyWaterEstimate = dailyWaterEstimate;

            // Index uses parameterless ToString, so it shows that type's default text rather than
            // a fixed number format.
            Index = dailyWaterEstimate.Index.ToString();
            // Produces an eight-digit year-month-day with no separators, a space, then 24-hour
            // hours:minutes:seconds.
            IntervalDate = dailyWaterEstimate.IntervalDateTime.ToString("yyyyMMdd HH:mm:ss");
            // The custom format "0.##" keeps at most two decimals and drops trailing zeros, so
            // 23.456 becomes "23.46", 18.5 stays "18.5" and 20.0 becomes "20". The decimal
            // separator follows the current culture, and every numeric field below uses the same
            // format.
            MaxTemp_degC = dailyWaterEstimate.MaxTemp_degC.ToString("0.##");
            MinTemp_degC = dailyWaterEstimate.MinTemp_degC.ToString("0.##");
            Precipitation_mm = dailyWaterEstimate.Precipitation_mm.ToString("0.##");
            WindSpeed_km_per_h = dailyWaterEstimate.WindSpeed_km_per_h.ToString("0.##");
            Humidity_percentage = dailyWaterEstimate.Humidity_percentage.ToString("0.##");
            SolarRadiation_w_per_m2 = dailyWaterEstimate.SolarRadiation_w_per_m2.ToString("0.##");
            Irrigation_mm = dailyWaterEstimate.Irrigation_mm.ToString("0.##");
            // Converted with parameterless ToString, so the text is whatever that type's default
            // string form is.
            InterpolatedWeather = dailyWaterEstimate.InterpolatedWeather.ToString();
            De_i_mm = dailyWaterEstimate.De_i_mm.ToString("0.##");
            VMC_mm = dailyWaterEstimate.VMC_mm.ToString("0.##");
            Zr_Factor__m = dailyWaterEstimate.Zr_Factor__m.ToString("0.##");
            Zr_Adj__m = dailyWaterEstimate.Zr_Adj__m.ToString("0.##");
            StoragePot__mm = dailyWaterEstimate.StoragePot__mm.ToString("0.##");
            VMC_At_Field_Capacity__mm = dailyWaterEstimate.VMC_At_Field_Capacity__mm.ToString("0.##");
            Infiltration_Potential__mm = dailyWaterEstimate.Infiltration_Potential__mm.ToString("0.##");
            StorageActual__mm = dailyWaterEstimate.StorageActual__mm.ToString("0.##");
            EtcAdj__mm_per_hr = dailyWaterEstimate.EtcAdj__mm_per_hr.ToString("0.##");
            VMC_At_Permanent_Wilting_Point__mm = dailyWaterEstimate.VMC_At_Permanent_Wilting_Point__mm.ToString("0.##");
            RAW_TotalSoFar__mm = dailyWaterEstimate.RAW_TotalSoFar__mm.ToString("0.##");
            CropGrowthStage = dailyWaterEstimate.CropGrowthStage;
        }
        #endregion
    }
}

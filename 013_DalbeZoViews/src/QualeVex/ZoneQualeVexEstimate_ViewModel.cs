/*
 * Presents one zone water estimate in a WPF view as a set of header values formatted as strings,
 * plus HourRows, which holds one row view model per hourly estimate. LoadData stores the
 * ZoneWaterEstimate and formats its scalar fields into the bound string properties. It then
 * rebuilds HourRows by creating a ZoneQualeVexEstimate_HourRow_ViewModel for each entry of
 * HourlyWaterEstimates and loading it. Property setters raise change notifications field by field,
 * and the binding list reports each added row. The constructor sets App, which LoadData later
 * passes on to every row model.
 */
using BitFaster.Caching;
using CropRecordsPCL;
using CropRecordsPCL.WaterModel.WaterEstimates;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Printing;
using System.Windows;
using System.Windows.Markup;

namespace DalbeZo.Views.QualeVex
{
    [SRDITransient]
    public class ZoneQualeVexEstimate_ViewModel : ViewModelBase
    {

        #region Properties
        /// <summary>
        /// Backing fields start as empty strings, so bindings show blank text until LoadData runs.
        /// </summary>
        private string _dateZoneWaterEstimateCreated = "";
        private string _zone = "";
        private string _rootZoneDepthOnFirstDay = "";
        private string _rootZoneDepthOnHundredthDay = "";
        private string _soilTypeName = "";
        private string _cropSeedType = "";
        private string _latitude = "";
        private string _depthSubjectToDryingByEvaporation = "";
        private string _reintroduceStreamLines = "";
        private string _reintroduceStreamLinesPixelBuffer = "";
        private string _seedDate = "";
        private string _soilTextureValues = "";
        private string currentSoilMoistureContent_Guess__fraction = "";
        /// <summary>
        /// Holds the estimate last passed to LoadData; LoadData reads every value back through this
        /// field right after assigning it.
        /// </summary>
        private ZoneWaterEstimate _zoneWaterEstimate;

        /// <summary>
        /// Setters store the value without comparing it to the old one and raise a notification
        /// named by a string literal, which must stay equal to the property name.
        /// </summary>
        public string DateZoneWaterEstimateCreated
        {
            get { return _dateZoneWaterEstimateCreated; }
            set
            {
                _dateZoneWaterEstimateCreated = value;
                RaisePropertyChanged("DateZoneWaterEstimateCreated");
            }
        }
        public string Zone
        {
            get { return _zone; }
            set
            {
                _zone = value;
                RaisePropertyChanged("Zone");
            }
        }
        public string RootZoneDepthOnFirstDay
        {
            get { return _rootZoneDepthOnFirstDay; }
            set
            {
                _rootZoneDepthOnFirstDay = value;
                RaisePropertyChanged("RootZoneDepthOnFirstDay");
            }
        }
        public string RootZoneDepthOnHundredthDay
        {
            get { return _rootZoneDepthOnHundredthDay; }
            set
            {
                _rootZoneDepthOnHundredthDay = value;
                RaisePropertyChanged("RootZoneDepthOnHundredthDay");
            }
        }
        public string SoilTypeName
        {
            get { return _soilTypeName; }
            set
            {
                _soilTypeName = value;
                RaisePropertyChanged("SoilTypeName");
            }
        }
        public string CropSeedType
        {
            get { return _cropSeedType; }
            set
            {
                _cropSeedType = value;
                RaisePropertyChanged("CropSeedType");
            }
        }
        public string Latitude
        {
            get { return _latitude; }
            set
            {
                _latitude = value;
                RaisePropertyChanged("Latitude");
            }
        }
        public string DepthSubjectToDryingByEvaporation
        {
            get { return _depthSubjectToDryingByEvaporation; }
            set
            {
                _depthSubjectToDryingByEvaporation = value;
                RaisePropertyChanged("DepthSubjectToDryingByEvaporation");
            }
        }
        public string ReintroduceStreamLines
        {
            get { return _reintroduceStreamLines; }
            set
            {
                _reintroduceStreamLines = value;
                RaisePropertyChanged("ReintroduceStreamLines");
            }
        }
        public string ReintroduceStreamLinesPixelBuffer
        {
            get { return _reintroduceStreamLinesPixelBuffer; }
            set
            {
                _reintroduceStreamLinesPixelBuffer = value;
                RaisePropertyChanged("ReintroduceStreamLinesPixelBuffer");
            }
        }
        public string SeedDate
        {
            get { return _seedDate; }
            set
            {
                _seedDate = value;
                RaisePropertyChanged("SeedDate");
            }
        }
        public string SoilTextureValues
        {
            get { return _soilTextureValues; }
            set
            {
                _soilTextureValues = value;
                RaisePropertyChanged("SoilTextureValues");
            }
        }
        public string CurrentSoilMoistureContent_Guess__fraction
        {
            get { return currentSoilMoistureContent_Guess__fraction; }
            set
            {
                currentSoilMoistureContent_Guess__fraction = value;
                RaisePropertyChanged("CurrentSoilMoistureContent_Guess__fraction");
            }
        }
        #endregion


        #region Lists
        /// <summary>
        /// Initialized inline so it is never null before the first load; LoadData refills this same
        /// instance rather than replacing it, and a BindingList raises a list change on each Add.
        /// </summary>
        public BindingList<ZoneQualeVexEstimate_HourRow_ViewModel> HourRows { get; set; } = new BindingList<ZoneQualeVexEstimate_HourRow_ViewModel>();

        #endregion

        #region Life Stuff
        /// <summary>
        /// Sets the app that LoadData later hands to each row view model, and the same header text
        /// the row view model uses.
        /// </summary>
        public ZoneQualeVexEstimate_ViewModel(CropRecordsApp app)
        {
            App = app;
            HeaderText = "ZoneWaterEstimate";
        }
        #endregion

        #region Passthroughs

        public override Type WPFViewType()
        {
            return typeof(ZoneQualeVexEstimate_View);
        }

        #endregion

        #region Load Methods
        /// <summary>
        /// A null argument throws NullReferenceException at the first property read, after the
        /// field is already set to null. Scalar fields are assigned before the rows are rebuilt.
        /// </summary>
        public void LoadData(ZoneWaterEstimate zoneWaterEstimate)
        {
            _zoneWaterEstimate = zoneWaterEstimate;
            // Dates use the same compact yyyyMMdd HH:mm:ss layout as the hour rows.
            DateZoneWaterEstimateCreated = _zoneWaterEstimate.DateZoneWaterEstimateCreated.ToString("yyyyMMdd HH:mm:ss");
            Zone = _zoneWaterEstimate.Zone.ToString();
            // Depths, latitude and the moisture guess use "0.###", which gives up to three
            // decimals with trailing zeros dropped: 0.6 shows "0.6" and 1.23456 shows "1.235".
            RootZoneDepthOnFirstDay = _zoneWaterEstimate.RootZoneDepthOnFirstDay.ToString("0.###");
            RootZoneDepthOnHundredthDay = _zoneWaterEstimate.RootZoneDepthOnHundredthDay.ToString("0.###");
            // Names are copied without any formatting.
            SoilTypeName = _zoneWaterEstimate.SoilTypeName;
            CropSeedType = _zoneWaterEstimate.CropSeedType;
            Latitude = _zoneWaterEstimate.Latitude.ToString("0.###");
            DepthSubjectToDryingByEvaporation = _zoneWaterEstimate.DepthSubjectToDryingByEvaporation.ToString("0.###");
            // Converted with parameterless ToString, so the text is that type's default string
            // form.
            ReintroduceStreamLines = _zoneWaterEstimate.ReintroduceStreamLines.ToString();
            ReintroduceStreamLinesPixelBuffer = _zoneWaterEstimate.ReintroduceStreamLinesPixelBuffer.ToString();
            SeedDate = _zoneWaterEstimate.SeedDate.ToString("yyyyMMdd HH:mm:ss");
            CurrentSoilMoistureContent_Guess__fraction = _zoneWaterEstimate.CurrentSoilMoistureContent_Guess__fraction.ToString("0.###");

            // Clearing first matters because the loop below only adds. Without this step, a second
            // LoadData call would leave the previous zone's rows ahead of the new ones.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(HourRows);
            // Adds one row per hourly estimate, in the collection's enumeration order; an empty
            // collection leaves HourRows empty.
            foreach (DailyWaterEstimate hourlyWaterEstimate in _zoneWaterEstimate.HourlyWaterEstimates)
            {
                // Each row is created directly with new and shares this view model's App. It is
                // loaded before being added, so it enters the list with its text already set.
                ZoneQualeVexEstimate_HourRow_ViewModel hourRow_ViewModel = new ZoneQualeVexEstimate_HourRow_ViewModel(App);
                hourRow_ViewModel.LoadData(hourlyWaterEstimate);
                HourRows.Add(hourRow_ViewModel);
            }
        }
        #endregion

    }
}

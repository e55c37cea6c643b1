/*
 * One row in the Pessl station list. SetWeatherStation copies a station record into bindable
 * properties. Filter shows or hides the row against the search text. CompareTo orders rows with
 * the most recent data first and then by name. ViewWeatherStationCommand asks the navigator to
 * open the station's detail tab in TabbedView, which the list view model assigns when it creates
 * the row and again when it refreshes its children.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminQualeVex
{
    [SRDITransient]
    public class AdminPessl_Row_ViewModel : ViewModelBase, IComparable<AdminPessl_Row_ViewModel>
    {
        private readonly AdminPesslStation_TabNavigator _adminPesslStationTabNavigator;

        private Guid _PesslLocationsID = Guid.Empty;
        public Guid PesslLocationsID { get { return _PesslLocationsID; } set { _PesslLocationsID = value; RaisePropertyChanged("PesslLocationsID"); } }

        private string _stationID = "";
        public string StationID { get { return _stationID; } set { _stationID = value; RaisePropertyChanged("StationID"); } }

        private string _stationName = "";
        public string StationName { get { return _stationName; } set { _stationName = value; RaisePropertyChanged("StationName"); } }

        private double _latitude;
        private double _longitude;

        private double _latitudeDebounced;
        private double _longitudeDebounced;
        private double _debouncedDistance;

        private double _elevation;

        public double Latitude { get { return _latitude; } set { _latitude = value; RaisePropertyChanged("Latitude"); } }
        public double Longitude { get { return _longitude; } set { _longitude = value; RaisePropertyChanged("Longitude"); } }

        public double LatitudeDebounced { get { return _latitudeDebounced; } set { _latitudeDebounced = value; RaisePropertyChanged("LatitudeDebounced"); } }
        public double LongitudeDebounced { get { return _longitudeDebounced; } set { _longitudeDebounced = value; RaisePropertyChanged("LongitudeDebounced"); } }
        public double DebouncedDistance { get { return _debouncedDistance; } set { _debouncedDistance = value; RaisePropertyChanged("DebouncedDistance"); } }

        public double Elevation { get { return _elevation; } set { _elevation = value; RaisePropertyChanged("Elevation"); } }

        private string _lastDataDate = "";
        /// <summary>
        /// This value raises no change notice, because it is used only for ordering. LastDataDate
        /// is the text that gets displayed.
        /// </summary>
        public DateTime LastDataDateTime { get; set; } = DateTime.MinValue;
        public string LastDataDate { get { return _lastDataDate; } set { _lastDataDate = value; RaisePropertyChanged("LastDataDate"); } }

        private bool _isVisible = true;
        public bool IsVisible { get { return _isVisible; } set { _isVisible = value; RaisePropertyChanged("IsVisible"); } }

        public ICommand ViewWeatherStationCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // A row whose ID is still empty, such as one that SetWeatherStation has not
                    // yet filled, does nothing when pressed.
                    if (_PesslLocationsID == Guid.Empty)
                        return;

                    // The navigator receives this row's TabbedView, so the parent must assign it
                    // first for the tab to open in the current host.
                    _adminPesslStationTabNavigator.DisplayAdminPesslStation(TabbedView, _PesslLocationsID, _stationID);
                });
            }
        }

        public AdminPessl_Row_ViewModel(CropRecordsApp app, AdminPesslStation_TabNavigator adminPesslStationTabNavigator)
        {
            _adminPesslStationTabNavigator = adminPesslStationTabNavigator;
            App = app;
        }

        public void SetWeatherStation(QualeVexAdminGetWeatherStations_StationDTO weatherStation)
        {
            _PesslLocationsID = weatherStation.PesslLocationsID;
            StationID = weatherStation.StationID;
            StationName = weatherStation.StationName;

            Latitude = weatherStation.Latitude;
            Longitude = weatherStation.Longitude;

            LatitudeDebounced = weatherStation.LatitudeDebounced;
            LongitudeDebounced = weatherStation.LongitudeDebounced;
            DebouncedDistance = weatherStation.DebouncedDistance;

            Elevation = weatherStation.Elevation;

            // A date in 1980 or earlier is shown as an empty string. DateTime.MinValue has year 1,
            // so it gives "". The "hh" specifier is the 12-hour hour, so an hour of 15 prints as
            // 03.
            LastDataDate = weatherStation.LastDataDate.Year > 1980 ? weatherStation.LastDataDate.ToString("yyyy-MM-dd hh") : "";
            // The raw date is kept even when the text is blank, so sorting still uses it.
            LastDataDateTime = weatherStation.LastDataDate;
        }

        public void Filter(string stationSearchText)
        {
            bool visible = true;

            // A row is hidden only when neither its name nor its ID matches through LooseCompare.
            // A match on either one keeps it visible.
            if (StringSearch.LooseCompare(StationName, stationSearchText) == false && StringSearch.LooseCompare(StationID, stationSearchText) == false)
            {
                visible = false;
            }

            // IsVisible is assigned only when the state actually changes, so rows whose visibility
            // stays the same raise no PropertyChanged on each search.
            if (_isVisible != visible)
            {
                IsVisible = visible;
            }
        }

        public int CompareTo(AdminPessl_Row_ViewModel? other)
        {
            // The operands are reversed to sort by descending date. If this row's date is older
            // than other's, the result is positive and this row goes after it. other must not be
            // null.
            int dateComp = other.LastDataDateTime.CompareTo(this.LastDataDateTime);

            if(dateComp != 0)
            {
                return dateComp;
            }

            // Rows with equal dates fall back to string.CompareTo on StationName, which is a
            // culture-sensitive comparison.
            return this.StationName.CompareTo(other.StationName);
        }
    }
}

/*
 * Shows the details of one Pessl weather station in a tab. LoadData sets the header immediately,
 * then fetches the station from the server on a worker thread. When the fetch finishes, a
 * continuation runs on the caller's synchronization context. It copies the reply into bindable
 * properties and rebuilds ObservationDates, creating one child view model per date string.
 * LoadData must be called from a thread that has a synchronization context, normally the UI
 * thread, because TaskScheduler.FromCurrentSynchronizationContext throws otherwise.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;

namespace DalbeZo.Views.UserView.AdminQualeVex
{
    [SRDITransient]
    public class AdminPesslStation_ViewModel : ViewModelBase
    {
        private readonly MELLAREXServerConnection _srServerConnection;

        private readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType()
        {
            return typeof(AdminPesslStation_View);
        }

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

        public BindingList<AdminPesslStation_ObservationDate_ViewModel> ObservationDates { get; set; } = new BindingList<AdminPesslStation_ObservationDate_ViewModel>();

        public AdminPesslStation_ViewModel(CropRecordsApp app, MELLAREXServerConnection srServerConnection, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            _srServerConnection = srServerConnection;
            App = app;

            // This placeholder header stays only until LoadData replaces it with one that contains
            // the station ID.
            HeaderText = "Pessl Station";
        }

        public void LoadData(Guid pesslLocationsID, string stationID)
        {
            // The header is built from the argument, before the server replies. For example,
            // stationID "ABC1" gives the header "Pessl ABC1".
            HeaderText = "Pessl " + stationID;

            // This captured local is written by the worker task and read by the continuation. The
            // continuation starts only after that task has completed.
            QualeVexAdminGetPesslWeatherStationResultDTO weatherStationResultDto = null;

            // ContinueWith runs whether the fetch succeeds or throws. If it throws, the local
            // stays null and the continuation returns early.
            Task.Run(async () =>
            {
                weatherStationResultDto = await QualeVexAdminGetPesslWeatherStation.GetPesslWeatherStation(_srServerConnection, pesslLocationsID);
            }).ContinueWith((Task t) =>
            {
                // When there is no reply, nothing changes: the properties and ObservationDates
                // keep whatever an earlier load put in them.
                if (weatherStationResultDto == null)
                    return;
                // The backing field is written directly, so unlike the other values no
                // PropertyChanged notice is raised for PesslLocationsID.
                _PesslLocationsID = weatherStationResultDto.PesslLocationsID;
                StationID = weatherStationResultDto.StationID;
                StationName = weatherStationResultDto.StationName;

                Latitude = weatherStationResultDto.Latitude;
                Longitude = weatherStationResultDto.Longitude;

                LatitudeDebounced = weatherStationResultDto.LatitudeDebounced;
                LongitudeDebounced = weatherStationResultDto.LongitudeDebounced;
                DebouncedDistance = weatherStationResultDto.DebouncedDistance;

                Elevation = weatherStationResultDto.Elevation;

                // The list is emptied before it is refilled, so calling LoadData again replaces
                // the date rows instead of appending to them.
                ViewModelBase_Manager.ClearBindingList(ObservationDates);

                if (weatherStationResultDto.ObservationDates != null)
                {
                    foreach (string stationObservationDate in weatherStationResultDto.ObservationDates)
                    {
                        // GetRequiredService throws if the type is not registered. Each date
                        // string gets its own instance from the container.
                        var stationObservationDtViewModel = this._serviceProvider.GetRequiredService<AdminPesslStation_ObservationDate_ViewModel>();
                        // The child receives the pesslLocationsID argument, not the ID that came
                        // back in the reply.
                        stationObservationDtViewModel.LoadData(pesslLocationsID, stationObservationDate);
                        ObservationDates.Add(stationObservationDtViewModel);
                    }
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}

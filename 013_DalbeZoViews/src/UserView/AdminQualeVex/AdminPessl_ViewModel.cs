/*
 * Lists the Pessl weather stations for an admin, with a search box. LoadData calls GetCrops.
 * GetCrops fetches the stations on a worker thread, then, on the caller's synchronization context,
 * rebuilds WeatherStations with one row view model per station and reapplies the search filter.
 * Rows receive this view's TabbedView when they are created and again in RefreshChildTabbedViews,
 * so their open-station command targets the current tab host. ChangeNameCommand and a finished
 * load both run Filter, which asks each row to set its own visibility.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using NodaTime;
using System.ComponentModel;

namespace DalbeZo.Views.UserView.AdminQualeVex
{
    [SRDITransient]
    public class AdminPessl_ViewModel : ViewModelBase
    {
        private readonly MELLAREXServerConnection _srServerConnection;

        private readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType()
        {
            return typeof(AdminPessl_View);
        }

        /// <summary>
        /// The BindingList is given a SortedBindingList instance as its underlying list, so Add and
        /// Clear act on that inner list.
        /// </summary>
        public BindingList<AdminPessl_Row_ViewModel> WeatherStations { get; set; } = new BindingList<AdminPessl_Row_ViewModel>( new SortedBindingList<AdminPessl_Row_ViewModel>());

        public AdminPessl_ViewModel(CropRecordsApp app, MELLAREXServerConnection srServerConnection, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            _srServerConnection = srServerConnection;
            App = app;

            HeaderText = "Pessl Weather Stations";
        }

        public void LoadData()
        {
            GetCrops();
        }

        public void GetCrops()
        {
            QualeVexAdminGetPesslWeatherStationsResultDTO weatherStationResultDto = null;

            // The continuation runs on the synchronization context that is current when GetCrops
            // is called, so GetCrops must be called from the UI thread.
            Task.Run(async () =>
            {
                // The request puts no limit on the stations: every one comes back.
                weatherStationResultDto = await QualeVexAdminGetPesslWeatherStations.GetPesslWeatherStations(_srServerConnection);
            }).ContinueWith((Task t) =>
            {
                // The list is cleared before the null check. A fetch that throws or returns null
                // therefore leaves the station list empty rather than unchanged.
                ViewModelBase_Manager.ClearBindingList(WeatherStations);

                if (weatherStationResultDto?.WeatherStations != null)
                {
                    foreach (QualeVexAdminGetWeatherStations_StationDTO weatherStation in weatherStationResultDto.WeatherStations)
                    {
                        var weatherStationVM = _serviceProvider.GetRequiredService<AdminPessl_Row_ViewModel>();
                        weatherStationVM.SetWeatherStation(weatherStation);

                        // TabbedView is set before the row is added, so the row's open command
                        // works as soon as the row appears.
                        weatherStationVM.TabbedView = this.TabbedView;

                        WeatherStations.Add(weatherStationVM);
                    }
                }

                if (WeatherStations is SortedBindingList<AdminPessl_Row_ViewModel> sortedList)
                {
                    sortedList.Sort();
                }

                // The current search text is reapplied so that newly created rows, which start
                // visible, respect an active search.
                Filter();
            },
            TaskScheduler.FromCurrentSynchronizationContext());
        }

        private DelegateCommand? _changeNameCommand;
        public DelegateCommand ChangeNameCommand
        {
            get
            {
                // The command is created once and cached, so the binding always receives the same
                // instance.
                _changeNameCommand ??= new DelegateCommand(() =>
                    {
                        Filter();
                    });

                return _changeNameCommand;
            }
        }

        string _stationSearchText = "";
        /// <summary>
        /// Setting the text does not filter on its own. Filtering runs when ChangeNameCommand
        /// executes or after a load completes.
        /// </summary>
        public string StationSearchText { get { return _stationSearchText; } set { _stationSearchText = value; RaisePropertyChanged("StationSearchText"); } }

        /// <summary>
        /// Each row decides its own visibility. With empty search text, the result depends on how
        /// LooseCompare treats an empty pattern.
        /// </summary>
        private void Filter()
        {
            if (WeatherStations != null)
            {
                foreach (var weatherStation in WeatherStations)
                {
                    weatherStation.Filter(StationSearchText);
                }
            }
        }

        public override void Dispose()
        {
            if (WeatherStations == null)
                return;

            // The rows are removed from the list before the base class disposes.
            ViewModelBase_Manager.ClearBindingList(WeatherStations);

            base.Dispose();
        }


        public override void RefreshChildTabbedViews()
        {
            // After this view's TabbedView changes, existing rows are pointed at the new host so
            // their detail tabs open there.
            foreach (var weatherStation in WeatherStations)
            {
                weatherStation.TabbedView = this.TabbedView;
            }

            base.RefreshChildTabbedViews();
        }
    }
}

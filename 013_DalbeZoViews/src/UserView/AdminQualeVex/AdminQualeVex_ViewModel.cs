/*
 * Backs the QualeVex admin screen. The constructor receives the server connection and five tab
 * navigators. LoadData fetches overview counts from the server on a worker thread and posts the
 * result back through change-notifying properties. Each command opens one admin tab inside this
 * model's TabbedView through its own navigator. The commands share no state beyond TabbedView, and
 * WPFViewType ties this model to AdminQualeVexView.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Threading.Tasks;
using DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;
using DalbeZo;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.UserView.AdminQualeVex
{
    [SRDITransient]
    public class AdminQualeVex_ViewModel : ViewModelBase
    {
        private readonly IClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _srServerConnection;
        private readonly AdminPessl_TabNavigator_TabNavigator _adminPesslTabNavigatorTabNavigator;
        private readonly AdminQualeVexIOTWeatherStationsTabNavigator _adminQualeVexIotWeatherStationsTabNavigator;
        private readonly AdminQualeVexRecentlyProcessedRequests_TabNavigator _adminQualeVexRecentlyProcessedRequestsTabNavigator;
        private readonly AdminQualeVexFields_TabNavigator_TabNavigator _adminQualeVexFieldsTabNavigator;
        private readonly AdminQualeVexFieldsWithMapsToBuild_TabNavigator _adminQualeVexFieldsWithMapsToBuildTabNavigator;


        public override Type WPFViewType()
        {
            return typeof(AdminQualeVexView);
        }

        public AdminQualeVex_ViewModel(
            CropRecordsApp app, 
            IClientDeviceUser clientDeviceUser, 
            MELLAREXServerConnection srServerConnection,
            AdminPessl_TabNavigator_TabNavigator adminPesslTabNavigatorTabNavigator,
            AdminQualeVexIOTWeatherStationsTabNavigator adminQualeVexIotWeatherStationsTabNavigator,
            AdminQualeVexRecentlyProcessedRequests_TabNavigator adminQualeVexRecentlyProcessedRequestsTabNavigator,
            AdminQualeVexFields_TabNavigator_TabNavigator adminQualeVexFieldsTabNavigator,
            AdminQualeVexFieldsWithMapsToBuild_TabNavigator adminQualeVexFieldsWithMapsToBuildTabNavigator
            )
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _srServerConnection = srServerConnection;
            _adminPesslTabNavigatorTabNavigator = adminPesslTabNavigatorTabNavigator;
            _adminQualeVexIotWeatherStationsTabNavigator = adminQualeVexIotWeatherStationsTabNavigator;
            _adminQualeVexRecentlyProcessedRequestsTabNavigator = adminQualeVexRecentlyProcessedRequestsTabNavigator;
            _adminQualeVexFieldsTabNavigator = adminQualeVexFieldsTabNavigator;
            _adminQualeVexFieldsWithMapsToBuildTabNavigator = adminQualeVexFieldsWithMapsToBuildTabNavigator;
            // This is the screen title; it is set once here, and nothing else in this class
            // changes it.
            HeaderText = "QualeVex Admin";
        }

        private long _numberOfUnProcessedMapRequests;

        public long NumberOfUnProcessedMapRequests
        {
            get => _numberOfUnProcessedMapRequests;
            // PropertyChanged is raised on every assignment, even when the value is unchanged, so
            // bound labels refresh each time LoadData writes the count.
            set
            {
                _numberOfUnProcessedMapRequests = value;
                RaisePropertyChanged(nameof(NumberOfUnProcessedMapRequests));
            }
        }
        
        private long _numberOfMapRequestsProcessedInLastDay;

        public long NumberOfMapRequestsProcessedInLastDay
        {
            get => _numberOfMapRequestsProcessedInLastDay;
            set
            {
                _numberOfMapRequestsProcessedInLastDay = value;
                RaisePropertyChanged(nameof(NumberOfMapRequestsProcessedInLastDay));
            }
        }

        /// <summary>
        /// LoadData returns at once without waiting for the server, and the count changes later. It
        /// must be called on a thread that has a synchronization context, such as the UI thread,
        /// because FromCurrentSynchronizationContext captures that context at call time and throws
        /// if there is none.
        /// </summary>
        public void LoadData()
        {
            QualeVexAdminGetAdminOverviewDetailsResultDTO adminOverviewDetails = null;
            
            // The request runs on the thread pool and stores its result in the captured local,
            // which the continuation reads after the task has ended.
            Task.Run(async () => adminOverviewDetails = await QualeVexAdminGetAdminOverviewDetails.GetQualeVexAdminOverviewDetails(_srServerConnection))
                .ContinueWith(t => 
                {
                    // Null means no data arrived, so the previous count is kept rather than reset
                    // to zero.
                    if(adminOverviewDetails == null)
                        return;

                    // This runs on the captured context, so the property change is raised on the
                    // UI thread.
                    NumberOfUnProcessedMapRequests = adminOverviewDetails.NumberOfUnProcessedMapRequests;
                },
                    System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());

        }

        /// <summary>
        /// Every read of a command property builds a new DelegateCommand, and the action uses
        /// whatever TabbedView this model holds when the command executes.
        /// </summary>
        public ICommand FieldsWithMapsToBuildCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _adminQualeVexFieldsWithMapsToBuildTabNavigator.DisplayAdminQualeVexFieldsWithMapsToBuild(this.TabbedView);
                });
            }
        }

        public ICommand HistoryOfMapsBuildCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _adminQualeVexRecentlyProcessedRequestsTabNavigator.DisplayAdminQualeVexRecentlyProcessedRequests(this.TabbedView);
                });
            }
        }
        
        public ICommand QualeVexFieldsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _adminQualeVexFieldsTabNavigator.DisplayAdminQualeVexFields(this.TabbedView);
                });
            }
        }
        
        public ICommand PesslCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _adminPesslTabNavigatorTabNavigator.DisplayAdminPessl(this.TabbedView);
                });
            }
        }
        
        public ICommand WeatherStationsCommand
        {
            get
            {
                // The lambda is async, so execution hands back to the caller at the first await
                // that has not completed, while the weather stations tab may still be opening.
                return new DelegateCommand(async () =>
                {
                    await _adminQualeVexIotWeatherStationsTabNavigator.DisplayAdminQualeVexIOTWeatherStations(this.TabbedView);
                });
            }
        }
    }
}

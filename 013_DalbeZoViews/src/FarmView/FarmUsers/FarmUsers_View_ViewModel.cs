/*
 * View model for a farm's user list tab. SetFarm must be called after construction: it shows the
 * farm name in the header and starts loading the farm's users from the server. The results are
 * sorted by full name, and each user is wrapped in a row view model resolved from the service
 * provider. SubscribeEvents hooks weak handlers for two notifications. A farm update reloads the
 * name and header. A permission change reloads the matching row. Editing FarmName saves the farm,
 * and Add User opens another tab through the injected navigator.
 */
using CropRecordsClientDB;
using GongSolutions.Wpf.DragDrop;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using CropRecordsWPF;
using NetTopologySuite.Geometries;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FarmView.FarmUsers
{
    [SRDITransient]
    public class FarmUsers_View_ViewModel : ViewModelBase
    {
        private CropRecordsApp _app;
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;
        private IFarmRepository _farmRepository;
        private DalbeZo.Views.MainWPF.TabbedView.FarmUsersView_AddUser_TabNavigator _addUserTabNavigator;
        private IServiceProvider _serviceProvider;

        public FarmUsers_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection, IFarmRepository farmRepository, FarmUsersView_AddUser_TabNavigator farmUsersViewAddUserTabNavigator, IServiceProvider serviceProvider)
        {
            _app = app;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _farmRepository = farmRepository;
            _addUserTabNavigator = farmUsersViewAddUserTabNavigator;
            _serviceProvider = serviceProvider;
            _farmName = "";


            this.FarmContacts = new BindingList<FarmUsers_User_View_ViewModel>();
        }

        /// <summary>
        /// Tells the base class which WPF control displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(Views.FarmView.FarmUsers.FarmUsers_WPF_View);
        }


        private Farm_Desktop _farm;
        private string _farmName;
        /// <summary>
        /// The setter needs SetFarm to have run first, since it reloads _farm. It saves only when
        /// the reloaded name differs, so writing the same name back causes no save.
        /// </summary>
        public string FarmName
        {
            get
            {
                return _farmName;
            }
            set
            {
                _farmName = value;
                this.RaisePropertyChanged("FarmName");

                _farm.Reload();
                if (_farm.FarmName != _farmName)
                {
                    _farm.FarmName = _farmName;
                    _farmRepository.Save(_farm);
                }
            }
        }

        public BindingList<FarmUsers_User_View_ViewModel> FarmContacts { get; set; }

        public void SetFarm(Farm_Desktop farm)
        {
            // Sets the base App from the injected one before anything reads App, including the
            // user rows created by GetFarmUsers.
            base.App = _app;

            _farm = farm;
            UpdateFarmInfo();

            GetFarmUsers();
        }

        /// <summary>
        /// Empties the list straight away, then fills it once the server call finishes. If the call
        /// fails or returns null, GetFarmUsersabc stays null and the list stays empty.
        /// </summary>
        private void GetFarmUsers()
        {
            ViewModelBase_Manager.ClearBindingList(FarmContacts);

            GetUsersForFarmResultDTO GetFarmUsersabc = null;
            Task.Run(async () =>
            {
                GetFarmUsersabc = await GetUsersForFarmRequest.GetUsersForFarm(_serverConnection, _farm.FarmID);
            }).ContinueWith(t =>
            {
                if (GetFarmUsersabc != null)
                {
                    var orderedUsers = GetFarmUsersabc.FarmUsers;
                    // Sorts the returned list in place by FullName. For example, users "Cara",
                    // "Al" and "Ben" are added as Al, Ben, Cara.
                    orderedUsers.Sort((user1, user2) => user1.FullName.CompareTo(user2.FullName));

                    foreach (var farmuser in orderedUsers)
                    {
                        // A new row instance is resolved for each user. TabbedView is set before
                        // SetFarmContact so the row's Edit command can open tabs.
                        var userViewModel = _serviceProvider.GetRequiredService<FarmUsers_User_View_ViewModel>();
                        userViewModel.TabbedView = TabbedView;
                        userViewModel.SetFarmContact(App, _clientDeviceUser, _farm, farmuser);
                        FarmContacts.Add(userViewModel);
                    }
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void UpdateHeaderText(string farmName)
        {
            this.HeaderText = "Farm Users - " + farmName;
        }

        /// <summary>
        /// Writes the backing field directly rather than going through FarmName, so refreshing the
        /// display does not trigger the setter's reload and save.
        /// </summary>
        private void UpdateFarmInfo()
        {
            _farmName = _farm.FarmName;
            this.RaisePropertyChanged("FarmName");

            UpdateHeaderText(_farmName);
        }



        public override void SubscribeEvents()
        {
            // The SubscribedToEvents guard stops a repeated call from adding the same handlers
            // twice. The handlers go through WeakEventManager, so this view model is not kept
            // alive by the event source.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Farm_EventArgs>.AddHandler(
                    App.crNotificationSource, "Farm_Event",
                    On_Farm_Event);

                WeakEventManager<CREventSource, ServerSync_SetFarmContactPermissionsRequest_EventArgs>.AddHandler(
                    App.crNotificationSource, "ServerSync_SetFarmContactPermissionsRequest_V1_Event",
                    On_ServerSync_SetFarmContactPermissionsRequest_V1_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Farm_EventArgs>.RemoveHandler(
                    App.crNotificationSource, "Farm_Event",
                    On_Farm_Event);

                WeakEventManager<CREventSource, ServerSync_SetFarmContactPermissionsRequest_EventArgs>.RemoveHandler(
                    App.crNotificationSource, "ServerSync_SetFarmContactPermissionsRequest_V1_Event",
                    On_ServerSync_SetFarmContactPermissionsRequest_V1_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_Farm_Event(Object Source, Farm_EventArgs args)
        {
            // Ignores events for other farms and any verb other than Update.
            if (_farm != null && _farm.FarmID == args.FarmID)
            {
                if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                {
                    _farm.Reload();

                    UpdateFarmInfo();
                }
            }

        }

        /// <summary>
        /// Updates every row whose ID equals the request's FarmContactID. Rows that do not match
        /// keep their flags.
        /// </summary>
        public void On_ServerSync_SetFarmContactPermissionsRequest_V1_Event(Object Source, ServerSync_SetFarmContactPermissionsRequest_EventArgs args)
        {
            if (_farm != null)
            {
                var requestV1 = args.RequestDto;

                foreach (var farmuser in FarmContacts)
                {
                    if (farmuser.ID == requestV1.FarmContactID)
                    {
                        farmuser.Reload(requestV1);
                    }
                }

            }
        }


        public System.Windows.Input.ICommand AddNewUserCommand
        {
            get
            {
                // A new command is built on each read. It opens the add-user view for the current
                // farm.
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    _addUserTabNavigator.DisplayFarmUsersAddUserView(TabbedView, _farm);
                });

            }
        }

        /// <summary>
        /// Passes the current TabbedView down to every row, so their Edit commands open tabs in the
        /// right place.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var farmuser in this.FarmContacts)
            {
                farmuser.TabbedView = TabbedView;
            }
        }

        public override void Dispose()
        {
            // Clears the rows before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList(FarmContacts);
            base.Dispose();
        }

    }
}

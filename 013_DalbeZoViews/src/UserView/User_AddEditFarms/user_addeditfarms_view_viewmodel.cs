/*
 * Presents the farms a client device user can reach as a sorted, bindable list of row view models,
 * and keeps that list in step with farm notifications. SetApp stores the company, derives the
 * consultant flag, names and header text, then rebuilds the list. After that, Create events only
 * append farms not yet listed, Update events refresh rows with a matching farm ID and Destroy
 * events remove them. Handlers are attached through weak events on App.crNotificationSource, which
 * the constructor sets. Two commands open tabs for adding a new farm or syncing existing farms;
 * the sync command uses the company stored by SetApp, so SetApp must run first.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.UserView.User_AddEditFarms;
using CropRecordsClientDB;
using CropRecordsClientDB.Helper;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.User_AddEditFarms
{
    [SRDITransient]
    public class User_AddEditFarms_View_ViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// Assigned only in SetApp and later handed to the sync-existing-farms navigator, so it
        /// stays null until SetApp has run.
        /// </summary>
        private Company _company;
        private ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider _serviceProvider;
        private readonly UserAddNewFarmView_TabNavigator _userAddNewFarmViewTabNavigator;
        private readonly User_SyncExistingFarmsView_TabNavigator _userSyncExistingFarmsViewTabNavigator;
        #endregion

        #region Properties
        public override Type WPFViewType() => typeof(User_AddEditFarms_View);

        /// <summary>
        /// Holds one row per farm ID, because AddAnyMissingFarms checks IDs before adding; the list
        /// is re-sorted after each add pass.
        /// </summary>
        public BindingList<User_AddEditFarmsView_Row_ViewModel> Farms { get; set; } = new BindingList<User_AddEditFarmsView_Row_ViewModel>();

        /// <summary>
        /// Backing fields for read-only properties: SetApp writes them directly and raises change
        /// notifications by hand, since there is no setter to do it.
        /// </summary>
        string _companyName = "";
        public string CompanyName { get => _companyName; }
        string _userName = "";
        public string UserName { get => _userName; }

        bool _isConsultant;
        public bool IsConsultant
        {
            get { return _isConsultant; }
            set
            {
                _isConsultant = value;
                RaisePropertyChanged(nameof(IsConsultant));
            }
        }
        #endregion

        #region Constructors
        public User_AddEditFarms_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider, UserAddNewFarmView_TabNavigator userAddNewFarmViewTabNavigator, User_SyncExistingFarmsView_TabNavigator userSyncExistingFarmsViewTabNavigator)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
            _userAddNewFarmViewTabNavigator = userAddNewFarmViewTabNavigator;
            _userSyncExistingFarmsViewTabNavigator = userSyncExistingFarmsViewTabNavigator;
        }
        #endregion

        #region Data Load/Refresh
        public void SetApp(Company company)
        {
            _company = company;

            // Exact, case-sensitive string match; any other CompanyType, including null, gives
            // false.
            IsConsultant = _company.CompanyType == "Consultant Group";
            
            // Reads the user's contact name, so Contact must be non-null by the time SetApp is
            // called.
            _userName = _clientDeviceUser.Contact.FullName; RaisePropertyChanged(nameof(UserName));
            _companyName = company.CompanyName; RaisePropertyChanged(nameof(CompanyName));

            // Plain concatenation, so a null full name yields the header "Farms - ".
            HeaderText = "Farms - " + _userName;

            GetFarms();
        }

        #region GetFarms
        /// <summary>
        /// Full rebuild: clearing first means the add pass re-creates every current farm, so farms
        /// that no longer qualify drop out.
        /// </summary>
        private void GetFarms()
        {
            ViewModelBase_Manager.ClearBindingList(Farms);
            AddAnyMissingFarms();
        }

        private void AddAnyMissingFarms()
        {
            // Deleted farms are skipped and farms already listed by ID are left untouched, so
            // repeated calls only append farms that are new.
            foreach (Farm_Desktop farm in ClientDeviceUserManager.Farms(_clientDeviceUser, true, true, false))
            {
                if (!farm.Deleted)
                {
                    if (!Farms.Any((t) => t.ID == farm.FarmID))
                    {
                        // GetRequiredService throws if the row type is not registered with the
                        // injected provider.
                        var newItem = _serviceProvider.GetRequiredService<User_AddEditFarmsView_Row_ViewModel>(); // Must be constructed at the top of the Ioc Container
                        newItem.SetFarm(farm);
                        Farms.Add(newItem);
                    }
                }
            }
            // Sorting after the add pass puts newly appended farms in order instead of leaving
            // them at the end.
            CropRecordsWPF.Helper.BindingListHelper.Sort(Farms);
        }
        #endregion

        /// <summary>
        /// The SubscribedToEvents guard keeps handlers from being attached twice on repeated calls;
        /// WeakEventManager holds this listener weakly, so the notification source does not keep
        /// the view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Farm_EventArgs>.AddHandler(App.crNotificationSource, nameof(App.crNotificationSource.Farm_Event), On_Farm_Event);
                WeakEventManager<CREventSource, FarmContact_EventArgs>.AddHandler(App.crNotificationSource, nameof(App.crNotificationSource.FarmContact_Event), On_FarmContact_Event);
                WeakEventManager<CREventSource, FarmSubscriber_EventArgs>.AddHandler(App.crNotificationSource, nameof(App.crNotificationSource.FarmSubscriber_Event), On_FarmSubscriber_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Mirrors SubscribeEvents: handlers are removed only when the flag shows they were added.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Farm_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(App.crNotificationSource.Farm_Event), On_Farm_Event);
                WeakEventManager<CREventSource, FarmContact_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(App.crNotificationSource.FarmContact_Event), On_FarmContact_Event);
                WeakEventManager<CREventSource, FarmSubscriber_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(App.crNotificationSource.FarmSubscriber_Event), On_FarmSubscriber_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Update refreshes rows whose ID matches args.FarmID, Create runs an incremental add pass
        /// instead of building a row from the event, and Destroy removes matching rows; any other
        /// verb is ignored.
        /// </summary>
        public void On_Farm_Event(object Source, Farm_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                ViewModelBase_Manager.RefreshMatchingItems(Farms, args.FarmID);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                AddAnyMissingFarms();
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                ViewModelBase_Manager.RemoveMatchingItems(Farms, args.FarmID);
            }
        }

        /// <summary>
        /// Contact changes on a farm are handled exactly like farm changes, keyed by the event's
        /// farm ID.
        /// </summary>
        public void On_FarmContact_Event(object Source, FarmContact_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                ViewModelBase_Manager.RefreshMatchingItems(Farms, args.FarmID);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                AddAnyMissingFarms();
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                ViewModelBase_Manager.RemoveMatchingItems(Farms, args.FarmID);
            }
        }

        /// <summary>
        /// Only subscriber changes for this user's client device are acted on; events for any other
        /// device ID are ignored.
        /// </summary>
        public void On_FarmSubscriber_Event(object Source, FarmSubscriber_EventArgs args)
        {
            if (args.ClientDeviceID == _clientDeviceUser.ClientDeviceID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(Farms, args.FarmID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    AddAnyMissingFarms();
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(Farms, args.FarmID);
                }
            }
        }
        #endregion

        #region RefreshChildTabs
        /// <summary>
        /// Pushes the current TabbedView to every existing row; rows added later by the add pass
        /// get it only when this runs again.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (User_AddEditFarmsView_Row_ViewModel item in Farms)
            {
                item.TabbedView = TabbedView;
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Created lazily and cached, so every binding sees the same command instance.
        /// </summary>
        ICommand createNewFarmCommand;
        public ICommand CreateNewFarmCommand => createNewFarmCommand ??= new DelegateCommand(CreateNewFarmAction);

        public void CreateNewFarmAction()
        {
            // With no host tabbed view there is nowhere to open the new-farm tab, so the command
            // does nothing.
            if (TabbedView == null) { return; }

            _userAddNewFarmViewTabNavigator?.Display_UserAddNewFarmView(TabbedView);
        }

        /// <summary>
        /// Builds a new command on each property read and passes the company stored by SetApp
        /// together with the parent window.
        /// </summary>
        public ICommand SyncExistingFarmCommand => new DelegateCommand(async () =>
        {
            _userSyncExistingFarmsViewTabNavigator?.DisplayUser_SyncExistingFarmsView(TabbedView, _company, ParentWindow);
        });

        #endregion
        #region Dispose
        /// <summary>
        /// Empties the row list before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Farms);
            base.Dispose();
        }
        #endregion
    }
}

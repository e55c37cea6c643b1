/*
 * Lets a user pick farms they are not yet subscribed to and start syncing them. SetApp stores the
 * company and builds the list from two sources, unsubscribed farms and then company farms,
 * skipping deleted farms and duplicate IDs. Changing ShowArchived rebuilds the list, and changing
 * FarmsSearchText re-filters it. ContinueCommand gathers the selected farm IDs, sends one
 * subscribe request over the current user's server connection, then opens a Sync window and closes
 * this one; IsSyncing stops runs from overlapping.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Helper;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.User_AddEditFarms
{
    [SRDITransient]
    public class User_SyncExistingFarms_View_ViewModel : ViewModelBase
    {
        #region Variables
        Company company;
        DBInfo dbinfo;

        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly ILogger<User_SyncExistingFarms_View_ViewModel> _logger;

        #endregion
        #region Properties
        public override Type WPFViewType() => typeof(User_SyncExistingFarms_View);

        public BindingList<User_SyncExistingFarms_View_Row_ViewModel> Farms { get; set; } = 
            new BindingList<User_SyncExistingFarms_View_Row_ViewModel>();

        string _companyName = "";
        public string CompanyName => _companyName;
        string userName = "";
        public string UserName => userName;

        /// <summary>
        /// Setting this rebuilds the whole list, because archived farms are excluded when the list
        /// loads rather than hidden afterwards.
        /// </summary>
        bool _showArchived = false;
        public bool ShowArchived
        {
            get { return _showArchived; }
            set
            {
                _showArchived = value;
                RaisePropertyChanged(nameof(ShowArchived));
                GetFarms();
            }
        }

        bool _isSyncing;
        public bool IsSyncing
        {
            get { return _isSyncing; }
            set
            {
                _isSyncing = value;
                RaisePropertyChanged(nameof(IsSyncing));
            }
        }
        /// <summary>
        /// The filter runs on every row after each change and after each rebuild, so rows added by
        /// GetFarms follow the active search.
        /// </summary>
        string _farmsSearchText = "";
        public string FarmsSearchText
        {
            get { return _farmsSearchText; }
            set
            {
                _farmsSearchText = value;
                RaisePropertyChanged(nameof(FarmsSearchText));
                FilterFarms();
            }
        }
        #endregion
        #region Constructors
        public User_SyncExistingFarms_View_ViewModel(
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection, 
            ILogger<User_SyncExistingFarms_View_ViewModel> logger)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _logger = logger;
        }
        #endregion
        #region Data Load/Refresh
        /// <summary>
        /// Sets App, which each row receives in SetFarm, so this must run before the list is built.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company)
        {
            App = app;

            dbinfo = company.DBInfo;
            this.company = company;
            userName = _clientDeviceUser.Contact.FullName; RaisePropertyChanged(nameof(UserName));
            _companyName = company.CompanyName; RaisePropertyChanged(nameof(CompanyName));

            HeaderText = "Sync Existing Farms";

            GetFarms();
        }

        #region GetFarms
        /// <summary>
        /// Clear, reload, then filter; filtering comes last because new rows start out visible.
        /// </summary>
        private void GetFarms()
        {
            ViewModelBase_Manager.ClearBindingList(Farms);
            AddAnyMissingFarms();
            FilterFarms();
        }

        /// <summary>
        /// Goes through the property setter, so clearing the text also re-filters the rows.
        /// </summary>
        public ICommand ClearFarmsSearchTextCommand => new DelegateCommand(async () =>
        {
            FarmsSearchText = "";
        });

        private void FilterFarms()
        {
            foreach (var item in Farms)
            {
                item.Filter(_farmsSearchText);
            }
        }

        private void AddAnyMissingFarms()
        {
            // Each entry pairs a farm with an archive flag, and that flag becomes the row's
            // ArchiveForUser.
            foreach (var farmArchive in ClientDeviceUserManager.UnsubscribedFarms(_clientDeviceUser))
            {
                var farm = farmArchive.Item1;
                var archive = farmArchive.Item2;
                if (!farm.Deleted)
                {
                    if (!Farms.Any((t) => t.ID == farm.FarmID))
                    {
                        // Skips a farm only when it is archived and archived farms are hidden. For
                        // example, archive true with _showArchived false gives !(true), so the
                        // farm is skipped; archive true with _showArchived true adds it.
                        if (!(!_showArchived && archive))
                        {
                            var newItem = new User_SyncExistingFarms_View_Row_ViewModel();
                            newItem.SetFarm(App, _clientDeviceUser, farm, farmArchive.Item2);
                            Farms.Add(newItem);
                        }
                    }
                }
            }

            // Company farms come second, so a farm already added by the first pass keeps its
            // archive flag. Company rows always get archive false, and _showArchived is passed to
            // the manager instead of being checked here.
            foreach (var companyfarm in ClientDeviceUserManager.CompanyFarms(_clientDeviceUser, _showArchived))
            {
                if (!companyfarm.Deleted)
                {
                    if (!Farms.Any((t) => t.ID == companyfarm.FarmID))
                    {
                        var newItem = new User_SyncExistingFarms_View_Row_ViewModel();
                        newItem.SetFarm(App, _clientDeviceUser, companyfarm, false);
                        Farms.Add(newItem);
                    }
                }
            }

            CropRecordsWPF.Helper.BindingListHelper.Sort(Farms);
        }
        #endregion
        #endregion

        #region Commands
        /// <summary>
        /// Rows created in AddAnyMissingFarms receive TabbedView only when this runs.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (User_SyncExistingFarms_View_Row_ViewModel item in Farms)
            {
                item.TabbedView = TabbedView;
            }
        }

        /// <summary>
        /// IsSyncing is checked and set before the await, so a second click while a request is
        /// running returns at once; both the normal path and the error path clear it again.
        /// </summary>
        public ICommand ContinueCommand => new DelegateCommand(async () =>
        {
            try
            {
                if (IsSyncing)
                {
                    return;
                }

                IsSyncing = true;

                await TryContinue();

                IsSyncing = false;
            }
            catch (Exception ex) 
            {
                IsSyncing = false;
                // Exceptions are logged and swallowed, so the command does not throw back into the
                // UI.
                _logger?.LogError(ex.ToString());
                return;
            }
        });

        /// <summary>
        /// Returns false when it closed the tab or finished syncing, and true when it stopped for
        /// lack of a current user or connection; the command ignores the value.
        /// </summary>
        async Task<bool> TryContinue()
        {
            // The Contains check keeps each farm ID once, even if two rows share an ID.
            System.Collections.Generic.List<Guid> _farmIDs = new System.Collections.Generic.List<Guid>();
            foreach (var item in Farms)
            {
                if (item.Selected)
                {
                    if (!_farmIDs.Contains(item.FarmID))
                    {
                        _farmIDs.Add(item.FarmID);
                    }
                }
            }

            // With nothing selected, the tab closes without any contact with the server.
            if (_farmIDs.Count <= 0)
            {
                CloseTab();
                return false;
            }

            // With no current user or server connection, it returns without subscribing and leaves
            // the tab open.
            if (_clientDeviceUser.CurrentUser == null)
            {
                return true;
            }

            var currentUserConnection = _clientDeviceUser?.GetSRServerConnection();
            if (currentUserConnection == null)
            {
                return true;
            }

            // All selected IDs go in one awaited request, so the Sync window opens only after the
            // request completes.
            await SubscribeToFarmsRequest.SyncSubscribeToFarms(
                currentUserConnection,
                _farmIDs,
                "");

            // Resolves the sync view model from the current user's own service provider instead of
            // from a dependency injected into this class.
            var syncView = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<SyncView_ViewModel>();
            syncView.SetApp(true);
            syncView.ShowTabCloseButton = false;
            // Opens a resizable 1000 by 700 tabbed window that holds the sync view.
            App.DisplayWPFTabbedWindow(true, "Sync", System.Windows.ResizeMode.CanResizeWithGrip, syncView, 1000, 700);

            // Closes the window hosting this tab after the Sync window is shown, which needs
            // TabbedView to be set.
            TabbedView.CloseParentWindow();

            return false;
        }

        /// <summary>
        /// Marks every row, including rows hidden by the search filter, so Continue includes them
        /// as well.
        /// </summary>
        public ICommand SelectAllCommand => new DelegateCommand(async () =>
        {
            foreach (User_SyncExistingFarms_View_Row_ViewModel item in Farms)
            {
                item.Selected = true;
            }
        });

        /// <summary>
        /// Clears selection on every row, hidden rows included.
        /// </summary>
        public ICommand SelectNoneCommand => new DelegateCommand(async () =>
        {
            foreach (User_SyncExistingFarms_View_Row_ViewModel item in Farms)
            {
                item.Selected = false;
            }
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

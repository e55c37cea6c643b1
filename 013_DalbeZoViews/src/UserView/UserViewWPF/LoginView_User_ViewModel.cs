/*
 * Represents one saved client-device user as a row in the login list. SetClientDeviceUser fills
 * the name, description and company name, registers the user as current, and caches the company
 * name on the user when needed. Each text setter also stores a copy with everything but letters,
 * digits and spaces removed, and Filter shows the row when the search text matches either form of
 * any of the three fields. EditCommand opens the user's view, going through the EULA page first
 * when acceptance is pending. RemoveUserFromThisMachineCommand tries a server decommission before
 * deleting the user locally, and CompareTo orders rows by company name, then user name.
 */
using DalbeZo.Helper;
using CropRecordsClientDB;
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Forms = System.Windows.Forms;


namespace DalbeZo.Views.UserView.UserViewWPF
{
    public class LoginView_User_ViewModel : ViewModelBase, IComparable<LoginView_User_ViewModel>
    {
        private ClientDeviceUser _clientDeviceUser;
        private string _userName;
        /// <summary>
        /// The _search fields hold the cleaned copies built by _createSearchTerm, kept in step with
        /// the raw values by the property setters.
        /// </summary>
        private string _searchUserName;
        private string _userDescription;
        private string _searchUserDescription;
        private string _companyName = "";
        private string _searchCompanyName = "";
        /// <summary>
        /// Defaults to false, so a new row stays hidden until Filter runs on it.
        /// </summary>
        private bool _isVisible;
        private RelayCommand<UserView_Farm_ViewModel> editButtonPressedCommand;
        private ICommand _editCommand;

        /// <summary>
        /// Gives Guid.Empty until a user has been set, and the base class sees the same value as
        /// ID.
        /// </summary>
        public Guid ClientDeviceUserID => _clientDeviceUser?.ClientDeviceUserID ?? Guid.Empty;

        public ClientDeviceUser ClientDeviceUser => _clientDeviceUser;

        public override Guid ID => ClientDeviceUserID;

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                // Regex.Replace throws on null, so this setter needs a non-null value.
                _searchUserName = _createSearchTerm(value);
                OnPropertyChanged("UserName");
            }
        }

        public string UserDescription
        {
            get { return _userDescription; }
            set
            {
                _userDescription = value;
                _searchUserDescription = _createSearchTerm(value);
                OnPropertyChanged("UserDescription");
            }
        }

        public string CompanyName
        {
            get { return this._companyName; }
            set
            {
                this._companyName = value;
                _searchCompanyName = _createSearchTerm(value);
                OnPropertyChanged("CompanyName");
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // Returns early on an unchanged value so bindings are not notified when nothing
                // changed, since Filter assigns this for every row on each search.
                if (_isVisible == value)
                    return;

                _isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Must run before the commands are used, because it sets App and the user they read. The
        /// company name is resolved in order: a nonempty cached name wins; otherwise the contact
        /// and then its company must both exist in the database, or the name is left unset.
        /// </summary>
        public void SetClientDeviceUser(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            UserName = clientDeviceUser.UserName;
            UserDescription = clientDeviceUser.UserDescription;

            DalbeZo.Login.ClientDeviceUserSetCurrentUser.SetCurrentUser(clientDeviceUser, app);

            if (clientDeviceUser.CompanyNameCached != "")
            {
                CompanyName = clientDeviceUser.CompanyNameCached;
                return;
            }

            Contact contact = clientDeviceUser.Contact;
            if (contact == null)
                return;

            if (!contact.ExistsInDatabase)
                return;

            Company company = contact.Company;
            if (company == null)
                return;
        
            if (!company.ExistsInDatabase)
                return;

            CompanyName = company.CompanyName;

            // Writes the resolved name into the user's cache and saves it, so later calls take the
            // early return above; the save is skipped when the two already match.
            if (clientDeviceUser.CompanyNameCached == company.CompanyName)
                return;

            clientDeviceUser.CompanyNameCached = company.CompanyName;
            clientDeviceUser.Save();
        }


        public RelayCommand<UserView_Farm_ViewModel> OnEditButtonPressedCommand
        {
            get { return editButtonPressedCommand; }
            set { editButtonPressedCommand = value; }
        }

        /// <summary>
        /// Created once on first read and reused. With no current user it does nothing; a missing
        /// local EULA record or one that is not pending opens the user view directly, and only a
        /// pending EULA goes through DisplayUserLoginEulaPage.
        /// </summary>
        public ICommand EditCommand => _editCommand ??
        (_editCommand = new DelegateCommand(async () =>
        {
            ICurrentUser currentUser = _clientDeviceUser?.CurrentUser;
            if (currentUser == null)
                return;

            IEulaStatusService eulaStatusService = currentUser.ServiceProvider.GetRequiredService<IEulaStatusService>();
            UserEulaStatus userEulaStatus = eulaStatusService.GetLocalDbUserEulaStatus();
            if (userEulaStatus == null || !userEulaStatus.IsEulaPending)
            {
                DisplayUserView();
                return;
            }

            await DisplayUserLoginEulaPage(currentUser);
        }));

        private async Task DisplayUserLoginEulaPage(ICurrentUser currentUser)
        {
            var eulaService = currentUser.ServiceProvider.GetRequiredService<IEulaStatusService>();

            EulaStatus eulaStatus = null;
            // The server is asked for the EULA status only when the internet check passes; no
            // connection or a null reply shows the message and stops.
            if (!Network.InternetAvailable() || (eulaStatus = await eulaService.CheckEulaStatus()) == null)
            {
                this.ShowMessage("Before you can use the app, please ensure you're connected to the internet with a valid server connection and accept the End User License Agreement (EULA).", "Action Required");
                return;
            }

            App.DisplayUserLoginEulaPage(eulaStatus, eulaService);

            // Re-reads the local status after the EULA page and opens the user view only if that
            // status is no longer pending.
            if (!eulaService.GetLocalDbUserEulaStatus().IsEulaPending)
                DisplayUserView();
        }

        private void DisplayUserView()
        {
            // Saves the current navigation state before overwriting its database info and user,
            // then shows the view for this user.
            App.SaveNavigationState();
            App.NavigationState.dbinfo = _clientDeviceUser.dbinfo;
            App.NavigationState.ClientDeviceUser = _clientDeviceUser;

            App.Display_User_View();
        }

        /// <summary>
        /// A new command object is built on each read. After a Yes, the server decommission is
        /// attempted first and its result discarded; local deletion runs whether or not that call
        /// succeeds.
        /// </summary>
        public ICommand RemoveUserFromThisMachineCommand => new DelegateCommand(async () =>
        {            
            MessageBoxResult result = System.Windows.MessageBox.Show($"Are you sure you want to delete user from this machine {_clientDeviceUser.UserName}, {_companyName}?", "Confirm Delete?", MessageBoxButton.YesNo);
            if (result != MessageBoxResult.Yes)
                return;

            try
            {
                _ = (await DecommisionClientDeviceRequest.SyncDecommisionClientDevice(_clientDeviceUser.GetSRServerConnection())).Decommissioned;
            }
            catch
            {
                //no internet, don't care.
            }
                
            // The file sync service is restarted only when the local delete reports success and a
            // sync client is available.
            if( ClientDeviceUserManager.DeleteFromMachine(_clientDeviceUser))
            {
                var fileSyncClient = FileSyncService_IPCClient_Provider.FileSyncService_Client;
                if (fileSyncClient != null)
                    await fileSyncClient.RestartService();
            }
        });

        public ICommand ResetPasswordForThisUserCommand => new DelegateCommand(async () =>
        {
        });

        public override void Refresh()
        {
            // Reloads the user record, discarding the returned value, then reruns
            // SetClientDeviceUser so the displayed fields and the current-user registration follow
            // the reloaded data.
            _ = _clientDeviceUser.Reload();
            SetClientDeviceUser(this.App, _clientDeviceUser);
        }

        internal void Filter(string searchText)
        {
            // Visible when LooseCompare accepts the search text against any of the six values,
            // each field in its raw and its cleaned form.
            IsVisible =
                CropRecordsPCL.Helper.StringSearch.LooseCompare(_userName, searchText) ||
                CropRecordsPCL.Helper.StringSearch.LooseCompare(_searchUserName, searchText) ||
                CropRecordsPCL.Helper.StringSearch.LooseCompare(_userDescription, searchText) ||
                CropRecordsPCL.Helper.StringSearch.LooseCompare(_searchUserDescription, searchText) ||
                CropRecordsPCL.Helper.StringSearch.LooseCompare(_companyName, searchText) ||
                CropRecordsPCL.Helper.StringSearch.LooseCompare(_searchCompanyName, searchText);
        }

        /// <summary>
        /// Removes every character other than ASCII letters, digits and spaces; for example
        /// "O'Neil-Farms 2" becomes "ONeilFarms 2".
        /// </summary>
        private static string _createSearchTerm(string input)
        {
            Regex rgx = new Regex("[^a-zA-Z0-9 ]");
            return rgx.Replace(input, "");
        }

        /// <summary>
        /// Orders by company name, then user name, both ordinal and ignoring case: ("acme", "Bob")
        /// and ("Acme", "carl") tie on company, and "Bob" then sorts before "carl".
        /// </summary>
        public int CompareTo(LoginView_User_ViewModel other)
        {
            //Compare is negative, zero, positive for less, equal, greater
            int compare = string.Compare(_companyName, other._companyName, StringComparison.OrdinalIgnoreCase);
            if(compare != 0)
                return compare;

            return string.Compare(_userName, other._userName, StringComparison.OrdinalIgnoreCase);
        }
    }
}

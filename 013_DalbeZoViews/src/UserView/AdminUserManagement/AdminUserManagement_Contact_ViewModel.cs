/*
 * Edits one contact of a user in the admin screens. SetApp fetches the contact's details and EULA
 * status together from the server and fills the bindable fields. The first and last name setters
 * save each change to the server and broadcast a change message. Loading writes the backing fields
 * directly, so filling the form does not itself trigger saves or messages. The history command
 * opens the contact's EULA history tab through the injected navigator.
 */
using DalbeZo.Messaging;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    [SRDITransient]
    public class AdminUserManagement_Contact_ViewModel : ViewModelBase
    {
        private readonly CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;
        private readonly IMessageDispatcher _messageDispatcher;
        /// <summary>
        /// Navigator used by ViewEulaHistoryCommand to open the history tab.
        /// </summary>
        readonly DalbeZo.Views.MainWPF.TabbedView.AdminUserManagement_Contact_EulaHistory_TabNavigator _adminUserManagement_Contact_EulaHistory_TabNavigator;

        public AdminUserManagement_Contact_ViewModel(CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection,
            IMessageDispatcher messageDispatcher,
            DalbeZo.Views.MainWPF.TabbedView.AdminUserManagement_Contact_EulaHistory_TabNavigator adminUserManagementContactEulaHistoryTabNavigator)
        {
            _serverConnection = serverConnection;
            _messageDispatcher = messageDispatcher;
            _adminUserManagement_Contact_EulaHistory_TabNavigator = adminUserManagementContactEulaHistoryTabNavigator;

            _userID = Guid.Empty;
            _ContactID = Guid.Empty;
            _companyName = "";
            _userName = "";
            _firstName = "";
            _lastName = "";
            _eulaAcceptedText = "";
        }

        public override Type WPFViewType()
        {
            return typeof(AdminUserManagement_Contact_View);
        }

        Guid _userID;
        Guid _ContactID;
        string _companyName;
        string _userName;
        string _firstName;
        string _lastName;
        string _eulaAcceptedText;

        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
                RaisePropertyChanged(nameof(CompanyName));
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                RaisePropertyChanged(nameof(UserName));
            }
        }

        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
                RaisePropertyChanged(nameof(FirstName));
                // Every assignment sends its own save without waiting for it, and then a change
                // message carrying both current names.
                SaveFirstName(_firstName);
                SendChangedMessage();
            }
        }
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = value;
                RaisePropertyChanged(nameof(LastName));
                SaveLastName(_lastName);
                SendChangedMessage();
            }
        }

        public string EulaAcceptedText
        {
            get
            {
                return _eulaAcceptedText;
            }
            set
            {
                _eulaAcceptedText = value;
                RaisePropertyChanged(nameof(EulaAcceptedText));
            }
        }

        public void SetApp(CropRecordsApp app, Guid contactID, Guid userID)
        {
            this.App = app;
            _ContactID = contactID;
            _userID = userID;
            // An empty contact ID leaves the form at its constructor defaults and makes no server
            // calls, but the IDs are still stored.
            if (contactID == Guid.Empty)
            {
                return;
            }

            CropRecordsPCL.ServerConnection.UserManagementGetContactDataResultDTO getContactDataResultDTO = null;
            CropRecordsPCL.ServerConnection.GetUserEulaInformationResultDTO userEulaResult = null;

            Task.Run(async () =>
            {
                var getContactDataTask = CropRecordsPCL.ServerConnection.UserManagementGetContactDataRequest.UserManagementGetContactData(_serverConnection, contactID, userID);
                var getUserEulaInfoTask = CropRecordsPCL.ServerConnection.GetUserEulaInformationRequest.GetUserEulaInformationAsync(_serverConnection, userID, contactID);

                // Both requests run at once; if either throws, WhenAll throws, neither result is
                // assigned, and the continuation sees null and returns.
                await Task.WhenAll(getContactDataTask, getUserEulaInfoTask);

                getContactDataResultDTO = getContactDataTask.Result;
                userEulaResult = getUserEulaInfoTask.Result;
            }).ContinueWith((t) =>
            {
                // Nothing is shown unless the contact data arrived, and the EULA result is then
                // handled on its own, null included.
                if (getContactDataResultDTO == null)
                {
                    return;
                }
                // Writing the fields rather than the properties skips the FirstName and LastName
                // setters, which would otherwise save the loaded names back and send change
                // messages.
                this._firstName = getContactDataResultDTO.FirstName;
                this._userName = getContactDataResultDTO.UserName;
                this._lastName = getContactDataResultDTO.LastName;
                this._companyName = getContactDataResultDTO.CompanyName;
                this.RaisePropertyChanged(nameof(UserName));
                this.RaisePropertyChanged(nameof(FirstName));
                this.RaisePropertyChanged(nameof(LastName));
                this.RaisePropertyChanged(nameof(CompanyName));
                // The header is the first name, a space, the last name, a hyphen and the company
                // name, with no spaces around the hyphen.
                this.HeaderText = $"{this.FirstName} {this.LastName}-{_companyName}";

                // Process EULA information
                ProcessUserEulaInformation(userEulaResult);
            });
        }

        private void ProcessUserEulaInformation(CropRecordsPCL.ServerConnection.GetUserEulaInformationResultDTO userEulaResult)
        {
            // A missing result leaves EulaAcceptedText unchanged, which is empty by default,
            // rather than showing Not Accepted.
            if (userEulaResult == null)
            {
                return;
            }

            var userEulaInfo = userEulaResult.UserEulaInformation;

            // Handle null UserEulaInformation
            if (userEulaInfo == null)
            {
                EulaAcceptedText = "Not Accepted";
                return;
            }

            // Handle case where user hasn't accepted current EULA
            if (!userEulaInfo.HasAcceptedCurrentEula)
            {
                EulaAcceptedText = "Not Accepted";
                return;
            }

            // User has accepted current EULA - format the acceptance text
            string eulaVersion = userEulaInfo?.CurrentEula?.EulaVersion ?? "";

            // A tick count equal to MinValue's stays MinValue, so an unset acceptance date still
            // formats, as the first day of year 1.
            var acceptedDateUtc = userEulaInfo.AcceptedDateUtcTicks != DateTime.MinValue.Ticks
                ? new DateTime(userEulaInfo.AcceptedDateUtcTicks, DateTimeKind.Utc)
                : DateTime.MinValue;

            // The month abbreviation and AM/PM text come from the current culture, and the suffix
            // marks the time as UTC because it is not converted to local time.
            string formattedDate = acceptedDateUtc.ToString("MMM d, yyyy h:mmtt") + " utc";

            EulaAcceptedText = userEulaInfo.HasAcceptedCurrentEula
                ? $"Accepted {eulaVersion} on {formattedDate}"
                : "Not Accepted";
        }

        private void SaveFirstName(string firstName)
        {
            CropRecordsPCL.ServerConnection.UserManagementSaveUserDataResultDTO result = null;

            Task.Run(async () =>
            {
                // Only the firstName argument is supplied by name, alongside the stored user and
                // contact IDs.
                result = await CropRecordsPCL.ServerConnection.UserManagementSaveUserDataRequest.UserManagementSaveUserData(_serverConnection, _userID, _ContactID, firstName: firstName);
            }).ContinueWith((t) =>
            {
                return;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        private void SaveLastName(string lastName)
        {
            CropRecordsPCL.ServerConnection.UserManagementSaveUserDataResultDTO result = null;

            Task.Run(async () =>
            {
                // Same as SaveFirstName but supplies only the lastName argument by name.
                result = await CropRecordsPCL.ServerConnection.UserManagementSaveUserDataRequest.UserManagementSaveUserData(_serverConnection, _userID, _ContactID, lastName: lastName);
            }).ContinueWith((t) =>
            {
                return;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void SendChangedMessage()
        {
            // The message carries the contact ID and both names as they stand after the latest
            // change, whichever name was edited.
            AdminUserManagement_ContactChangedMessage changedMessage = new AdminUserManagement_ContactChangedMessage { ContactID = _ContactID, FirstName = _firstName, LastName = _lastName };
            _messageDispatcher.SendMessage(changedMessage);
        }

        public ICommand ViewEulaHistoryCommand
        {
            get
            {
                // A new command is built on each read, and it passes this tab's TabbedView plus
                // the stored IDs and names so the history tab can set its header and filters.
                return new AsyncCommand(async () =>
                {
                    await _adminUserManagement_Contact_EulaHistory_TabNavigator.DisplayAdminUserManagement_Contact_EulaHistory(this.TabbedView, _ContactID, _userID, this.UserName, this.CompanyName);
                });
            }
        }
    }
}

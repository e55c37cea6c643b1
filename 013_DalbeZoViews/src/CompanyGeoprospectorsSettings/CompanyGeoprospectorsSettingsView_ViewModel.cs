/*
 * Manages the list of Geoprospectors login accounts stored on the server for one company and the
 * form for adding one. SetApp must run first: it records the company, sets the header and starts
 * LoadUserConfigsForCompany, which fetches the company's accounts and rebuilds the
 * GeoprospectorsLogin_Row list. The add, remove and test commands act on the server through
 * GeoprospectorsUserServerRequests, using the same server connection and the company set by
 * SetApp. After an add or a remove the list is reloaded from the server. The entered-text
 * properties are the add form's input and are reset after each add attempt and on cancel.
 */
using DalbeZo.Views.Geoprospectors;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser;
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL;
using CropRecordsPCL.Geoprospectors.Api;

namespace DalbeZo.Views.CompanyGeoprospectorsSettings {

    [SRDITransient]
    public class CompanyGeoprospectorsSettingsView_ViewModel : ViewModelBase {
        /// <summary>
        /// Returns the WPF view type this model is shown with, the settings view from the
        /// Geoprospectors views namespace.
        /// </summary>
        public override Type WPFViewType() {
            return typeof(DalbeZo.Views.Geoprospectors.CompanyGeoprospectorsSettingsView);
        }

        // Public binding
        public BindingList<GeoprospectorsLogin_Row_ViewModel> GeoprospectorsLogin_Row { get; set; } = new();
        /// <summary>
        /// Shows or hides the add-account fields; ShowAddAccountFields and CancelAddCommand flip
        /// it, and the add command sets it to false before it checks the input.
        /// </summary>
        public bool AddUserFieldVisible {
            get => _addUserFieldVisible;
            set {
                _addUserFieldVisible = value;
                RaisePropertyChanged("AddUserFieldVisible");
            }
        }

        /// <summary>
        /// The entered values are the add form's input; ClearTextFields sets all four to empty
        /// after every add attempt and on cancel.
        /// </summary>
        public string EnteredUserName {
            get => _enteredUserName;
            set {
                _enteredUserName = value;
                RaisePropertyChanged("EnteredUserName");
            }
        }

        public string EnteredPassword {
            get => _enteredPassword;
            set {
                _enteredPassword = value;
                RaisePropertyChanged("EnteredPassword");
            }
        }

        public string EnteredSerialNumber {
            get => _enteredSerialNumber;
            set {
                _enteredSerialNumber = value;
                RaisePropertyChanged("EnteredSerialNumber");
            }
        }

        public string EnteredDescription {
            get => _enteredDescription;
            set {
                _enteredDescription = value;
                RaisePropertyChanged("EnteredDescription");
            }
        }

        // Private vars
        Company _company;
        ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private string _companyName = "";
        private bool _addUserFieldVisible = false;
        private string _enteredUserName = string.Empty;
        private string _enteredPassword = string.Empty;
        private string _enteredSerialNumber = string.Empty;
        private string _enteredDescription = string.Empty;

        /// <summary>
        /// Only stores dependencies; _company stays unset until SetApp, so the commands that read
        /// it must not run before then.
        /// </summary>
        public CompanyGeoprospectorsSettingsView_ViewModel(
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection
        ) {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        /// <summary>
        /// Must be called after construction. The list load it starts is async void and is not
        /// awaited, so this method returns before the rows arrive.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company) {
            App = app;
            _company = company;
            _companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");
            HeaderText = "Geoprospectors Accounts - " + company.CompanyName;
            LoadUserConfigsForCompany();
        }

        /// <summary>
        /// Each read of this property builds a new command; running it flips the add fields between
        /// shown and hidden.
        /// </summary>
        public ICommand ShowAddAccountFields => new DelegateCommand(async () => {
            AddUserFieldVisible = AddUserFieldVisible == false ? true : false;
        });

        /// <summary>
        /// Hides the form first, then sends the account to the server only if the required fields
        /// are filled in.
        /// </summary>
        public ICommand AddGeoprospectorsUserCommand => new DelegateCommand(async () => {
            AddUserFieldVisible = false;

            // Check required
            bool hasUsername = !string.IsNullOrEmpty(EnteredUserName);
            bool hasPassword = !string.IsNullOrEmpty(EnteredPassword);
            bool hasSerialNumber = !string.IsNullOrEmpty(EnteredSerialNumber);
            // Description is optional; user name, password and serial number must all be
            // non-empty, or the user is told what is missing and nothing is sent.
            if (hasUsername && hasPassword && hasSerialNumber == true) {
                GeoprospectorsAddUserConfigResult result = await GeoprospectorsUserServerRequests.AddGeoprospectorsUserConfigs(
                    _serverConnection,
                    EnteredUserName,
                    EnteredPassword,
                    EnteredSerialNumber,
                    EnteredDescription,
                    _company.CompanyID
                );
                // A failed save is reported, but the list is still reloaded, so the rows show what
                // the server holds either way.
                if (result.Success == false) {
                    MessageBox.Show("Failed to save User Configuration");
                }
                // The reload is not awaited, so the property change raised next fires before the
                // new rows are in place.
                LoadUserConfigsForCompany();
                RaisePropertyChanged("GeoprospectorsLogin_Row");
            }
            else {
                MessageBox.Show("Enter Username, Password, and Serial Number");
            }

            // Runs on both the sent and the rejected path, so a rejected entry has to be typed
            // again in full.
            ClearTextFields();
        });

        /// <summary>
        /// Flips visibility the same way as ShowAddAccountFields and discards anything typed.
        /// </summary>
        public ICommand CancelAddCommand => new DelegateCommand(async () => {
            AddUserFieldVisible = AddUserFieldVisible == false ? true : false;
            ClearTextFields();
        });


        /// <summary>
        /// Marks a row's connection as valid or not: it first asks the server whether the row's
        /// stored token is still valid and only logs in directly if it is not.
        /// </summary>
        public RelayCommand<GeoprospectorsLogin_Row_ViewModel> TestApiConnectionCommand => new(async (GeoprospectorsLogin_Row_ViewModel viewModel) => {
            // Test with sr server
            GeoprospectorsIsTokenValidResult result = await GeoprospectorsUserServerRequests.IsAccessTokenValid(
                    _serverConnection,
                    viewModel.LoginId
                );

            // A token the server accepts is enough; no direct login is tried.
            if (result.IsValid) {
                viewModel.ConnectionIsValid = true;
            } else { 

                // Otherwise a new token is requested straight from the Geoprospectors API with the
                // row's stored user name and password.
                var _apiClient = new GeoprospectorsClient();

                var token = await _apiClient.RequestToken(
                    viewModel.UserName,
                    viewModel.Password
                );

                // The client signals rejected credentials with the token text "unauth"; any other
                // token marks the connection as working.
                if (token.AccessToken == "unauth") {
                    viewModel.ConnectionIsValid = false;
                } else {
                    viewModel.ConnectionIsValid = true;    
                }
            }
        });

        /// <summary>
        /// Deletes the account on the server by its LoginId and reloads the whole list, without
        /// reading the delete's result.
        /// </summary>
        public RelayCommand<GeoprospectorsLogin_Row_ViewModel> RemoveConnectionCommand => new(async (GeoprospectorsLogin_Row_ViewModel viewModel) => {
            await GeoprospectorsUserServerRequests.DeleteGeoprospectorsUserConfigs(
                _serverConnection,
                viewModel.LoginId

            );
            LoadUserConfigsForCompany();
        });

        /// <summary>
        /// Fetches every account stored for the current company and rebuilds the rows from the
        /// returned DTOs; it needs _company from SetApp. As an async void method its callers cannot
        /// await it, and an exception thrown here does not reach them.
        /// </summary>
        private async void LoadUserConfigsForCompany() {
            GeoprospectorsGetUserByCompanyResult result = await GeoprospectorsUserServerRequests.GetGeoprospectorsUserConfigsByCompanyId(
                _serverConnection,
                _company.CompanyID
            );
            // Clearing first keeps rows from an earlier load from staying in the list beside the
            // new ones.
            ViewModelBase_Manager.ClearBindingList(GeoprospectorsLogin_Row);
            foreach (GeoprospectorsUserDto config in result.UserConfigs) {
                GeoprospectorsLogin_Row.Add(new GeoprospectorsLogin_Row_ViewModel(config));
            }
            RaisePropertyChanged("GeoprospectorsLogin_Row");
        }

        private void ClearTextFields() {
            EnteredUserName = string.Empty;
            EnteredPassword = string.Empty;
            EnteredSerialNumber = string.Empty;
            EnteredDescription = string.Empty;
        }
    }
}

/*
 * Backs the form that adds a consultant to an existing consultant group. SetData links it to the
 * group view model, preselects a time zone and fills in a generated password. The add command
 * checks the fields in order, then sends the trimmed email, the names and the selected time zone
 * ID with the parent's CompanyID. On success it asks the parent to reload and then closes the
 * window. The button is disabled during the request, and the continuation that handles the result
 * runs on the captured synchronization context, so the message boxes and the reload run there.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    [SRDITransient]
    public class AdminConsultantGroupManagement_AddConsultant_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Supplies CompanyID for the request and ReloadConsultantGroup after success; it is set
        /// only by SetData, which must run before the add command.
        /// </summary>
        AdminConsultantGroupManagement_ConsultantGroup_ViewModel _ParentViewModel;

        private MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Stores the app directly; the parent view model arrives later through SetData.
        /// </summary>
        public AdminConsultantGroupManagement_AddConsultant_ViewModel(CropRecordsApp app, MELLAREXServerConnection serverConnection)
        {
            this.App = app;
            this._serverConnection = serverConnection;
        }

        private string _email = "";
        public string Email
        {
            get { return this._email; }
            set
            {
                _email = value;
                this.RaisePropertyChanged("Email");
            }
        }

        private string _firstName = "";
        public string FirstName
        {
            get { return this._firstName; }
            set
            {
                _firstName = value;
                this.RaisePropertyChanged("FirstName");
            }
        }

        private string _lastName = "";
        public string LastName
        {
            get { return this._lastName; }
            set
            {
                _lastName = value;
                this.RaisePropertyChanged("LastName");
            }
        }

        private string _password1 = "";
        public string Password1
        {
            get { return this._password1; }
            set
            {
                _password1 = value;
                this.RaisePropertyChanged("Password1");
            }
        }


        /// <summary>
        /// Null until SetData finds the preferred zone or the user picks one. Its ID is read when
        /// the add command builds the request, so a zone must be selected by then.
        /// </summary>
        private CRTimeZone _timeZone;
        public CRTimeZone TimeZone
        {
            get { return this._timeZone; }
            set
            {
                this._timeZone = value;
                this.RaisePropertyChanged("TimeZone");
            }
        }


        private bool _addConsultantButtonEnabled = true;
        public bool AddConsultantButtonEnabled
        {
            get { return this._addConsultantButtonEnabled; }
            set
            {
                this._addConsultantButtonEnabled = value;
                this.RaisePropertyChanged("AddConsultantButtonEnabled");
            }
        }

        private bool _automaticallyEmailUserTheirPassword = true;
        public bool AutomaticallyEmailUserTheirPassword
        {
            get { return this._automaticallyEmailUserTheirPassword; }
            set
            {
                this._automaticallyEmailUserTheirPassword = value;
                this.RaisePropertyChanged("AutomaticallyEmailUserTheirPassword");
            }
        }

        private bool _showInDirectory = true;
        public bool ShowInDirectory
        {
            get { return this._showInDirectory; }
            set
            {
                this._showInDirectory = value;
                this.RaisePropertyChanged("ShowInDirectory");
            }
        }

        private bool _dev88Done = false;
        public bool DEV88Done
        {
            get => _dev88Done;
            set
            {
                _dev88Done = value;
                this.RaisePropertyChanged("DEV88Done");
            }
        }

        private BindingList<CRTimeZone> _TimeZonesList = null;
        public BindingList<CRTimeZone> TimeZonesList
        {
            get
            {
                // Built on first read from TimeZones_Helper and cached, so later reads return the
                // same list instance the view is bound to.
                if (_TimeZonesList != null)
                    return _TimeZonesList;
                else
                {
                    _TimeZonesList = new BindingList<CRTimeZone>();
                    var zones = TimeZones_Helper.GetTimeZonesList();
                    foreach (var z in zones)
                    {
                        _TimeZonesList.Add(z);
                    }
                    return _TimeZonesList;
                }
            }

        }

        /// <summary>
        /// Also sets DEV88Done to true and forces the lazy time zone list to load. It then
        /// preselects "Canada Central Standard Time" when that ID is in the list; otherwise
        /// TimeZone keeps its current value.
        /// </summary>
        public void SetData(AdminConsultantGroupManagement_ConsultantGroup_ViewModel parentViewModel)
        {
            this._ParentViewModel = parentViewModel;
            this.DEV88Done = true;
            var TimeZones = TimeZonesList;
            if (TimeZones.Any(t => t.ID == "Canada Central Standard Time"))
            {
                this.TimeZone = TimeZones.FirstOrDefault(t => t.ID == "Canada Central Standard Time");
            }
            // Each call to SetData replaces any password already shown with a fresh one.
            GetNewPassword();
        }

        private void GetNewPassword()
        {
            // Asks the helper for a 10-character random password and pushes it to the bound field.
            Password1 = Password_Helper.GenerateRandomPassword(10);
        }

        #region Commands

        public ICommand AddUserCommand
        {
            get
            {
                return new DelegateCommand(new Func<Task>(async () =>
                {
                    // Checks run in the order email, first name, last name, password, and the
                    // first missing field shows its message and stops. Only the email is trimmed
                    // for this check, so a first name made of spaces passes.
                    if (this._email.Trim() == "")
                    {
                        MessageBox.Show(
                            "Missing Email",
                            "Error");
                        return;
                    }
                    if (this._firstName == "")
                    {
                        MessageBox.Show(
                            "Missing First Name",
                            "Error");
                        return;
                    }

                    if (this._lastName == "")
                    {
                        MessageBox.Show(
                            "Missing Last Name",
                            "Error");
                        return;
                    }


                    if (this._password1 == "")
                    {
                        MessageBox.Show(
                            "Missing Password",
                            "Error");
                        return;
                    }

                    await AddConsultant2(
                        this._email.Trim(),
                        this._firstName,
                        this._lastName,
                        this._timeZone.ID);
                }));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(new Func<Task>(async () =>
                {
                    // Closes the window without sending anything.
                    CloseParentWindow();
                }));
            }
        }

        private async Task AddConsultant2(string email, string firstName, string lastName, string timeZone)
        {
            // Disabled before the server call and re-enabled in the continuation for every
            // outcome.
            this.AddConsultantButtonEnabled = false;
            ConsultantGroupManagementAddConsultant2ResultDTO result = null;

            await Task.Run(async () =>
            {
                this.AddConsultantButtonEnabled = false;
                // The company ID is read from the parent at the moment the request is built.
                result =
                    await ConsultantGroupManagementAddConsultant2Request.ConsultantGroupManagementAddConsultant2(
                        _serverConnection,
                        _ParentViewModel.CompanyID, email, firstName, lastName, timeZone);

            }).ContinueWith(async t =>
            {
                // Runs on the captured context even if the request threw; result is then still
                // null and the method ends with no message.
                this.AddConsultantButtonEnabled = true;
                if (result == null)
                    return;

                // Server-reported errors end quietly, and only an explicit Success of false shows
                // the generic message.
                if (result.Errors == true)
                    return;

                if (result.Success == false)
                {
                    MessageBox.Show(
                           "Could not create user account!",
                           "Error");
                    return;
                }
                // The parent reloads before the window closes, so the new consultant is in its
                // data by the time this form goes away.
                await _ParentViewModel.ReloadConsultantGroup();
                CloseParentWindow();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public ICommand RegeneratePasswordCommand
        {
            get
            {
                return new DelegateCommand(new Func<Task>(async () =>
                {
                    // Replaces the current password with a new 10-character one.
                    GetNewPassword();
                }));
            }
        }

        #endregion
    }
}

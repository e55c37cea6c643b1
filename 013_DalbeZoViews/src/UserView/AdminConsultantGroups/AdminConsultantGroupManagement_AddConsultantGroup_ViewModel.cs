/*
 * Backs the form that creates a consultant group: six text properties and three options are bound
 * to the view, and the add command sends them all in one server request. SetData must be called
 * before a request can succeed, because the success path refreshes the parent list through the
 * stored parent view model and then closes the hosting window. The request runs on a thread pool
 * task while the add button stays disabled. Its continuation runs on the captured synchronization
 * context, where it re-enables the button and then either refreshes and closes or shows a message
 * box.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    [SRDITransient]
    public class AdminConsultantGroupManagement_AddConsultantGroup_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by SetData and dereferenced after a successful add to reload the group list, so
        /// it must not be null by then.
        /// </summary>
        AdminConsultantGroupManagement_ViewModel _ParentViewModel;

        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;

        public AdminConsultantGroupManagement_AddConsultantGroup_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            this._clientDeviceUser = clientDeviceUser;
            this._serverConnection = serverConnection;
        }

        private string _companyName = "";
        public string CompanyName
        {
            get { return this._companyName; }
            set
            {
                _companyName = value;
                this.RaisePropertyChanged("CompanyName");
            }
        }

        private string _companyDescription = "";
        public string CompanyDescription
        {
            get { return this._companyDescription; }
            set
            {
                this._companyDescription = value;
                this.RaisePropertyChanged("CompanyDescription");
            }
        }

        private string _companyWebsite = "";
        public string CompanyWebsite
        {
            get { return this._companyWebsite; }
            set
            {
                this._companyWebsite = value;
                this.RaisePropertyChanged("CompanyWebsite");
            }
        }

        private string _country = "";
        public string Country
        {
            get { return this._country; }
            set
            {
                _country = value;
                this.RaisePropertyChanged("Country");
            }
        }

        private string _province = "";
        public string Province
        {
            get { return this._province; }
            set
            {
                this._province = value;
                this.RaisePropertyChanged("Province");
            }
        }

        private string _city = "";
        public string City
        {
            get { return this._city; }
            set
            {
                this._city = value;
                this.RaisePropertyChanged("City");
            }
        }


        /// <summary>
        /// Cleared while a request is in flight and set back in the continuation whatever the
        /// outcome, so the user can retry.
        /// </summary>
        private bool _AddConsultantGroupButtonEnabled = true;
        public bool AddConsultantGroupButtonEnabled
        {
            get { return this._AddConsultantGroupButtonEnabled; }
            set
            {
                _AddConsultantGroupButtonEnabled = value;
                OnPropertyChanged("AddConsultantGroupButtonEnabled");
            }
        }


        private bool _addTestFarm = true;
        public bool AddTestFarm
        {
            get { return this._addTestFarm; }
            set
            {
                _addTestFarm = value;
                OnPropertyChanged("AddTestFarm");
            }
        }

        private bool _rxExportEnabled = true;
        public bool RxExportEnabled
        {
            get { return this._rxExportEnabled; }
            set
            {
                _rxExportEnabled = value;
                OnPropertyChanged("RxExportEnabled");
            }
        }

        /// <summary>
        /// Sent with every request together with AddTestFarm, whatever that flag's value.
        /// </summary>
        private string _testFarmName = "ABC Farms Test Farm";
        public string TestFarmName
        {
            get { return this._testFarmName; }
            set
            {
                _testFarmName = value;
                OnPropertyChanged("TestFarmName");
            }
        }

        /// <summary>
        /// Stores the app and the parent list view model; call this before the add command can
        /// succeed, since the continuation uses the parent.
        /// </summary>
        public void SetData(CropRecordsApp app, AdminConsultantGroupManagement_ViewModel parentViewModel)
        {
            this.App = app;
            this._ParentViewModel = parentViewModel;
        }

        #region Commands

        public ICommand AddConsultantGroupCommand
        {
            get
            {
                // A new command object is built on each read of the property.
                return new DelegateCommand(new Action(() =>
                {
                    // Only the exact empty string is rejected, so a name made of spaces passes and
                    // goes to the server.
                    if (this._companyName == "")
                    {
                        MessageBox.Show(
                            "Missing Company Name",
                            "Error");
                        return;
                    }

                    AddConsultantGroup();
                }));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    // Closes the hosting window without sending anything to the server.
                    CloseParentWindow();
                }));
            }
        }


        #endregion

        #region Private Functions

        /// <summary>
        /// Starts the request and returns at once; the caller does not wait for the continuation
        /// that handles the result.
        /// </summary>
        private void AddConsultantGroup()
        {
            this.AddConsultantGroupButtonEnabled = false;

            ConsultantGroupManagementAddConsultantGroupResultDTO result = null;

            Task.Run(async () =>
            {
                this.AddConsultantGroupButtonEnabled = false;
                // If the request throws, result stays null, because the continuation runs however
                // this task ends.
                result =
                    await ConsultantGroupManagementAddConsultantGroupRequest.ConsultantGroupManagementAddConsultantGroup(
                        this._serverConnection,
                        CompanyName, CompanyDescription, CompanyWebsite, Country, Province, City, AddTestFarm, TestFarmName, RxExportEnabled);

            }).ContinueWith(t =>
            {
                // Runs for success, failure and exceptions alike, so the button is re-enabled in
                // every case.
                this.AddConsultantGroupButtonEnabled = true;
                // A null result, for example after a thrown request, ends quietly with no message.
                if (result == null)
                    return;

                // Server-reported errors also end without a message box.
                if (result.Errors == true)
                    return;

                if (result.Success == true)
                {
                    // The parent reloads with an empty string argument before the window closes.
                    this._ParentViewModel.GetConsultantGroups("");
                    CloseParentWindow();
                }
                else
                {
                    // A name clash gets its own message, and any other failure gets the generic
                    // one.
                    if (result.ConsultantGroupNameNotAvailable == true)
                    {
                        MessageBox.Show(
                        "Consultant Group Name Not Available",
                        "Error");
                    }
                    else
                    {
                        MessageBox.Show(
                               "Could not create user account!",
                               "Error");
                    }
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #endregion
    }
}

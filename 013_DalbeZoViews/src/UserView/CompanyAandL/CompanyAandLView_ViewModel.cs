/*
 * Runs a company's A&L settings screen: it loads and saves the account settings and lists recent
 * imports. SetApp stores the company and starts the settings load and the import list load at the
 * same time. Each server call runs on the thread pool and continues on the synchronization context
 * captured at call time. The save sends the user name, the password from the view's static
 * Password, the active flag and the error email, then reloads the imports if it succeeds. Import
 * rows are resolved from the service provider and given this view's TabbedView, and
 * RefreshChildTabbedViews passes a changed TabbedView on to them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsClientDB;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.CompanyAandL
{
    [SRDITransient]
    public class CompanyAandLView_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;

        private Company _company;

        public override Type WPFViewType() { return typeof(CompanyAandLView); }

        /// <summary>
        /// Has no setter, so SetApp raises its change notification by hand after filling the field.
        /// </summary>
        public string CompanyName { get { return _companyName; } }
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; RaisePropertyChanged("UserName"); }
        }

        public string ErrorEmail
        {
            get { return _errorEmail; }
            set { _errorEmail = value; RaisePropertyChanged("ErrorEmail"); }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; RaisePropertyChanged("Status"); }
        }

        public bool Active
        {
            get { return _active; }
            set { _active = value; RaisePropertyChanged("Active"); }
        }

        /// <summary>
        /// Becomes true only after a settings load succeeds; it stays false after a null or error
        /// result.
        /// </summary>
        public bool Loaded {
            get { return _loaded; }
            set { _loaded = value; RaisePropertyChanged("Loaded"); }
        }

        /// <summary>
        /// True while an import list request is pending, and reset on each exit path of the
        /// continuation.
        /// </summary>
        public bool GettingImportsFromServer
        {
            get { return _gettingImportsFromServer; }
            set { _gettingImportsFromServer = value; RaisePropertyChanged("GettingImportsFromServer"); }
        }

        public bool CreatingNewImport
        {
            get { return _creatingNewImport; }
            set { _creatingNewImport = value; RaisePropertyChanged("CreatingNewImport"); }
        }

        string _companyName = "";
        string _userName = "";
        string _errorEmail = "";
        string _status = "";
        bool _active = false;
        bool _loaded = false;
        bool _gettingImportsFromServer = false;
        bool _creatingNewImport = false;
        public BindingList<CompanyAandLImportView_ViewModel> Imports { get; set; } = new BindingList<CompanyAandLImportView_ViewModel>();

        /// <summary>
        /// The service provider creates a new import row view model for each server import and for
        /// the placeholder row.
        /// </summary>
        public CompanyAandLView_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        /// <summary>
        /// The two loads run concurrently. Whether the import load shows the "Watching" status
        /// depends on whether the settings load has already filled UserName.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company) 
        {
            App = app;

            _company = company;
            _companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");

            base.HeaderText = "A&L Settings - " + company.CompanyName;

            GetCompanyAandLSettings();
            GetCompanyAandLImports(false);
        }


        public ICommand SaveCredentialsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    UpdateCompanyAandLSettings();
                });
            }
        }

        

        /// <summary>
        /// A failed or faulted request leaves result null, and the continuation returns. A result
        /// with Errors also returns. Either way the fields keep their values and Loaded stays
        /// false.
        /// </summary>
        public void GetCompanyAandLSettings()
        {
            GetCompanyAandLSettingsResultDTO result = null;
            Task.Run(async () => {
                result = await GetCompanyAandLSettingsRequest.GetCompanyAandLSettings(_serverConnection, _company.CompanyID);
            }).ContinueWith((t) => {
                if (result == null)
                    return;

                if (result.Errors)
                    return;

                UserName = result.Username;
                ErrorEmail = result.ErrorEmail;
                Active = result.Active;

                Loaded = true;
             }, TaskScheduler.FromCurrentSynchronizationContext());
        }

		

        /// <summary>
        /// Sends the user name, the password typed in the view, the active flag and the error email
        /// for the company passed to SetApp.
        /// </summary>
        public void UpdateCompanyAandLSettings()
        {
            // Written on the pool thread and read in the continuation, which runs after the
            // request task completes, even when it faults.
            UpdateCompanyAandLSettingsResultDTO result = null;

            Task.Run(async () => {
                    result = await UpdateCompanyAandLSettingsRequest.UpdateCompanyAandLSettings(_serverConnection, _company.CompanyID, UserName, String_Helper.SecureStringToString(CompanyAandLView.Password), Active, ErrorEmail);
            }).ContinueWith((t) => {
                // A null result still shows the error box. result?.ErrorMessage is then null, so
                // the text is just "Error: ".
                if ((result == null) || (result.Errors))
                {
                    MessageBox.Show("Error: " + result?.ErrorMessage, "A&L Settings", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show("Settings updated.", "A&L Settings", MessageBoxButton.OK, MessageBoxImage.Information);

                    // After a successful save, the import list is reloaded to reflect the new
                    // settings.
                    GetCompanyAandLImports(false);
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }


        /// <summary>
        /// The flag is passed to the server request. The refresh command passes false, and the
        /// create command passes true.
        /// </summary>
        public void GetCompanyAandLImports(bool initiateAandLDownload)
        {
            // Old rows are removed at once, so the list is empty while the request is pending.
            ViewModelBase_Manager.ClearBindingList(Imports);

            GettingImportsFromServer = true;
            GetCompanyAandLImportsResultDTO result = null;
            Task.Run(async () => {
                result = await GetCompanyAandLImportsRequest.GetCompanyAandLImports(_serverConnection, _company.CompanyID, initiateAandLDownload, 100);
            }).ContinueWith((t) => {
                // The status is reset first, then set to the watching text only if a user name is
                // known.
                Status = string.Empty;

                if (!string.IsNullOrWhiteSpace(UserName))
                    Status = "Watching for new A&L results";

                // A null result, from a failure or an exception, clears the busy flag and leaves
                // the list empty.
                if (result == null)
                {
                    GettingImportsFromServer = false;
                    return;
                }

                if (result.Errors)
                {
                    GettingImportsFromServer = false;
                    return;
                }

                // The loop reads result.Imports without a null check, so a successful result must
                // carry a list.
                foreach (ServerSync_GetCompanyAandLImportsResult_Import_V1 import in result.Imports)
                {
                    var newImport = _serviceProvider.GetRequiredService<CompanyAandLImportView_ViewModel>();
                    newImport.SetApp(App, _clientDeviceUser, _company, import);
                    // TabbedView is assigned after SetApp so the row's details command can open a
                    // tab.
                    newImport.TabbedView = TabbedView;

                    Imports.Add(newImport);
                }

                // Update status from the server
                if (!string.IsNullOrWhiteSpace(result.Status))
                    Status = result.Status;

                GettingImportsFromServer = false;

                // When a status exists but no imports came back, one placeholder row is shown. For
                // example, with a user name set and zero imports, the row's ImportDate reads
                // "Awaiting new results...". This row never gets SetApp.
                if (Imports.Count == 0 && !string.IsNullOrWhiteSpace(Status))
                {
                    var awaitingImport = _serviceProvider.GetRequiredService<CompanyAandLImportView_ViewModel>();
                    awaitingImport.ImportDate = "Awaiting new results...";
                    Imports.Add(awaitingImport);
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        

        /// <summary>
        /// Reloads the list without asking the server to start a new download.
        /// </summary>
        public ICommand RefreshImportsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    GetCompanyAandLImports(false);
                });
            }
        }

        /// <summary>
        /// Reloads the list with the download flag set to true.
        /// </summary>
        public ICommand CreateNewImportCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    GetCompanyAandLImports(true);
                });
            }
        }

        /// <summary>
        /// Every row, including the placeholder, receives the new TabbedView so its details command
        /// targets the current view.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();

            foreach (CompanyAandLImportView_ViewModel cviewModel in Imports)
            {
                cviewModel.TabbedView = base.TabbedView;
            }
        }

        /// <summary>
        /// Clears the import rows before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Imports);

            base.Dispose();
        }

        /// <summary>
        /// Assigned in the constructor and used to resolve import row view models.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
    }
}

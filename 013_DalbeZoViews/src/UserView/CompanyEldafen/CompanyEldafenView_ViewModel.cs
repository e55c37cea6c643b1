/*
 * Drives a company's settings page: it loads and saves the company's API key and Active flag, and
 * it lists the company's exports as child row view models. SetApp stores the company, sets the
 * header and starts the settings load and the export load side by side, so their continuations run
 * on the UI thread in whichever order the replies arrive. Every server call runs on a thread-pool
 * task and handles its reply in a continuation on the caller's synchronization context, so these
 * methods must be called from the UI thread. Export rows are resolved from the injected
 * IServiceProvider and receive this view model's TabbedView.
 */
namespace DalbeZo.Views.UserView.CompanyEldafen
{
    using System.Runtime.CompilerServices;

    using DalbeZo.Views.UserView.CompanyAffiliates;
    using CropRecordsPCL.ServerConnection;

    using Microsoft.Extensions.DependencyInjection;

    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    using CropRecordsClientDB;

    using CropRecordsWPF;

    using CropRecordsPCL;

    /// <summary>
    /// ViewModel - CompanyEldafenView_ViewModel
    /// </summary>
    [SRDITransient]
    public class CompanyEldafenView_ViewModel : ViewModelBase
    {
        #region Construction and application initialization

        /// <summary>
        /// Used to resolve each export row view model in GetCompanyEldafenExports.
        /// </summary>
        private IServiceProvider _serviceProvider;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        private CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;
        private CropRecordsClientDB.Company _company;

        /// <summary>
        /// This constructor is used by the IOC/SR-DI to wire up our dependancies.
        /// </summary>
        /// <param name="clientDeviceUser"></param>
        /// <param name="serverConnection"></param>
        /// <param name="serviceProvider"></param>
        public CompanyEldafenView_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;

        }

        public override Type WPFViewType() { return typeof(CompanyEldafenView); }

        /// <summary>
        /// Bound list of export rows; only GetCompanyEldafenExports fills it, and it,
        /// CreateNewExport and Dispose empty it.
        /// </summary>
        public BindingList<CompanyEldafenExportView_ViewModel> Exports { get; set; } = new BindingList<CompanyEldafenExportView_ViewModel>();

        public void SetApp(CropRecordsApp app, CropRecordsClientDB.Company company)
        {
            App = app;
            _company = company;
            // CompanyName has no setter, so the field is written and the change is raised by hand.
            _companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");
            HeaderText = "Eldafen Settings - " + company.CompanyName;
            GetCompanyEldafenSettings();
            GetCompanyEldafenExports();
        }
        #endregion


        private string _companyName = "";
        public string CompanyName { get { return _companyName; } }

        private string _apiKey = "";
        public string APIKey
        {
            get { return _apiKey; }
            set { _apiKey = value; RaisePropertyChanged("APIKey"); }

        }

        private bool _active = false;
        public bool Active
        {
            get { return _active; }
            set { _active = value; RaisePropertyChanged("Active"); }
        }

        bool _loaded = false;
        public bool Loaded
        {
            get { return _loaded; }
            set { _loaded = value; RaisePropertyChanged("Loaded"); }
        }

        bool _gettingExportsFromServer = false;
        public bool GettingExportsFromServer
        {
            get { return _gettingExportsFromServer; }
            set { _gettingExportsFromServer = value; RaisePropertyChanged("GettingExportsFromServer"); }
        }

        bool _creatingNewExport = false;
        public bool CreatingNewExport
        {
            get { return _creatingNewExport; }
            set { _creatingNewExport = value; RaisePropertyChanged("CreatingNewExport"); }
        }

        #region Methods and Properties Interacting with View

        public ICommand SaveAPIKeyCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    UpdateCompanyEldafenSettings();
                });
            }
        }

        public void GetCompanyEldafenSettings()
        {
            GetCompanyEldafenSettingsResultDTO result = null;
            Task.Run(async () =>
            {
                result =
                    await GetCompanyEldafenSettingsRequest.GetCompanyEldafenSettings(_serverConnection, _company.CompanyID);

            }).ContinueWith((t) =>
            {
                // A null or error reply leaves APIKey, Active and Loaded at their current values.
                if (result == null)
                    return;
                if (result.Errors == true)
                    return;
                // Each field is set and notified in turn; Loaded becomes true only after a
                // successful reply.
                _apiKey = result.APIKey;
                RaisePropertyChanged("APIKey");
                _active = result.Active;
                RaisePropertyChanged("Active");
                Loaded = true;

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Sends whatever APIKey and Active hold at this moment, so edits must already be in those
        /// properties when SaveAPIKeyCommand runs.
        /// </summary>
        public void UpdateCompanyEldafenSettings()
        {
            UpdateCompanyEldafenSettingsResultDTO result = null;
            Task.Run(async () =>
            {
                result =
                    await UpdateCompanyEldafenSettingsRequest.UpdateCompanyEldafenSettings(_serverConnection, _company.CompanyID, _apiKey, _active);
                
            }).ContinueWith((t) =>
            {

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void GetCompanyEldafenExports()
        {
            // Emptied before the request so that a refresh does not duplicate rows.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Exports);

            GettingExportsFromServer = true;

            GetCompanyEldafenExportsResultDTO result = null;
            System.Threading.Tasks.Task.Run(async () =>
            {
                // The company ID comes from _company, so SetApp must have run first.
                result = await GetCompanyEldafenExportsRequest.GetCompanyEldafenExports(_serverConnection, _company.CompanyID, 200);

            }).ContinueWith((t) =>
            {

                // The busy flag is cleared on each exit path, including null and error replies.
                if (result == null)
                {
                    GettingExportsFromServer = false;
                    return;
                }
                if (result.Errors == true)
                {
                    GettingExportsFromServer = false;
                    return;
                }
                foreach (var export in result.Exports)
                {
                    // GetRequiredService throws InvalidOperationException if the type is not
                    // registered; the container supplies the row's constructor dependencies,
                    // including its tab navigator.
                    var exportVM = _serviceProvider.GetRequiredService<CompanyEldafenExportView_ViewModel>();
                    exportVM.SetApp(App, _clientDeviceUser, _company, export);
                    // Copied when the row is created; later changes reach the rows only through
                    // RefreshChildTabbedViews.
                    exportVM.TabbedView = TabbedView;   
                    Exports.Add(exportVM);
                }
                GettingExportsFromServer = false;

            }, TaskScheduler.FromCurrentSynchronizationContext());

        }

        /// <summary>
        /// Clears the list first, and only a reply with Errors false and Success true reloads it
        /// through GetCompanyEldafenExports; after any other reply the list stays empty until the
        /// next refresh.
        /// </summary>
        public void CreateNewExport()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Exports);

            CreateCompanyEldafenExportResultDTO result = null;
            System.Threading.Tasks.Task.Run(async () =>
            {
                result = await CreateCompanyEldafenExportRequest.CreateCompanyEldafenExport(_serverConnection, _company.CompanyID);

            }).ContinueWith((t) =>
            {

                if (result != null)
                {
                    if (result.Errors == false)
                    {
                        if (result.Success == true)
                        {
                            // The reload clears the list again and sets GettingExportsFromServer
                            // while it fetches.
                            GetCompanyEldafenExports();
                        }
                    }
                }

                // Reset after every reply, whatever its outcome.
                CreatingNewExport = false;

            }, TaskScheduler.FromCurrentSynchronizationContext());

        }

        /// <summary>
        /// Each read builds a new command; executing it reloads the export list from the server.
        /// </summary>
        public ICommand RefreshExportsCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    GetCompanyEldafenExports();
                });
            }
        }
        public ICommand CreateNewExportCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    CreateNewExport();
                });
            }
        }

        /// <summary>
        /// Pushes the current TabbedView down to every existing row so that their detail commands
        /// open tabs in the current view.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();
            foreach (CompanyEldafenExportView_ViewModel v in Exports)
            {
                v.TabbedView = TabbedView;
            }
        }

        public override void Dispose()
        {
            // Empties the export rows before the base class disposes.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Exports);
            base.Dispose();
        }
        #endregion
    }
}

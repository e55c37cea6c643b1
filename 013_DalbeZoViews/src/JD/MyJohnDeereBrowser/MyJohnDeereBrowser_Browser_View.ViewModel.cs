/*
 * Builds a three-level MyJohnDeere browser: company organizations, each with lazily loaded farms
 * and machines. The top view model's SetApp makes a JDConnection and loads the organizations. Each
 * organization gets a child view model that wraps its MJD_Organization. The farm and machine lists
 * are filled only when their Expanded flags or commands ask for them. Loading runs the refresh on
 * the thread pool, then adds child view models in a continuation scheduled on the calling
 * synchronization context. RefreshChildTabbedViews passes the parent's TabbedView down to the
 * children it already created.
 */
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.JohnDeere;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
    /// <summary>
    /// A read-only snapshot of one machine for display. Its fields are copied once in SetApp and
    /// are not refreshed from the MJD_Machine afterwards.
    /// </summary>
    public class MyJohnDeere_Browser_View_Organization_Machine_ViewModel : ViewModelBase
    {
        private MJD_Machine? _mjd_machine;
        #region --- Properties ---

        private string? _machineId;
        public string? MachineID
        {

            get { return _machineId; }
            set
            {
                _machineId = value;
                RaisePropertyChanged("MachineID");
            }
        }

        private string? _vin;
        public string? VIN
        {

            get { return _vin; }
            set
            {
                _vin = value;
                RaisePropertyChanged("VIN");
            }
        }

        private string? _machineName;
        public string? MachineName
        {
            get { return _machineName; }
            set
            {
                _machineName = value;
                RaisePropertyChanged("MachineName");
            }
        }

        private string? _modelYear;
        public string? ModelYear
        {
            get { return _modelYear; }
            set
            {
                _modelYear = value;
                RaisePropertyChanged("ModelYear");
            }
        }

        private string? _machineGuid;
        public string? MachineGuid
        {
            get { return _machineGuid; }
            set
            {
                _machineGuid = value;
                RaisePropertyChanged("MachineGuid");
            }
        }

        private string? _visualizationCategory;
        public string? VisualizationCategory
        {
            get { return _visualizationCategory; }
            set
            {
                _visualizationCategory = value;
                RaisePropertyChanged("VisualizationCategory");
            }
        }

        private string? _engineSerialNumber;
        public string? EngineSerialNumber
        {
            get { return _engineSerialNumber; }
            set
            {
                _engineSerialNumber = value;
                RaisePropertyChanged("EngineSerialNumber");
            }
        }

        private string? _productKey;
        public string? ProductKey
        {
            get { return _productKey; }
            set
            {
                _productKey = value;
                RaisePropertyChanged("ProductKey");
            }
        }

        private string? _telematicsState;
        public string? TelematicsState
        {
            get { return _telematicsState; }
            set
            {
                _telematicsState = value;
                RaisePropertyChanged("TelematicsState");
            }
        }

        private string? _machineCategory;
        public string? MachineCategory
        {
            get { return _machineCategory; }
            set
            {
                _machineCategory = value;
                RaisePropertyChanged("MachineCategory");
            }
        }

        private string? _machineMake;
        public string? MachineMake
        {
            get { return _machineMake; }
            set
            {
                _machineMake = value;
                RaisePropertyChanged("MachineMake");
            }
        }


        private string? _machineModel;
        public string? MachineModel
        {
            get { return _machineModel; }
            set
            {
                _machineModel = value;
                RaisePropertyChanged("MachineModel");
            }
        }
        #endregion

        /// <summary>
        /// Writes the backing fields directly, so no PropertyChanged is raised. The values have to
        /// be in place before the view binds, which holds because the parent calls this before
        /// adding the item to its list. The GUID is stored in its string form.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company company, MJD_Machine mjd_machine)
        {
            App = app;
            _machineId = mjd_machine.MachineID;
            _vin = mjd_machine.VIN;
            _machineName = mjd_machine.MachineName;
            _modelYear = mjd_machine.ModelYear;
            _machineGuid = mjd_machine.MachineGuid.ToString();
            _visualizationCategory = mjd_machine.VisualizationCategory;
            _engineSerialNumber = mjd_machine.EngineSerialNumber;
            _productKey = mjd_machine.ProductKey;
            _telematicsState = mjd_machine.TelematicsState;
            _machineCategory = mjd_machine.MachineCategory;
            _machineMake = mjd_machine.MachineMake;
            _machineModel = mjd_machine.MachineModel;
            _mjd_machine = mjd_machine;
        }
    }


    /// <summary>
    /// One organization node. SetApp fills the name from the MJD_Organization, and the farm and
    /// machine lists stay empty until they are expanded or requested.
    /// </summary>
    public class MyJohnDeere_Browser_View_Organization_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser = null!;
        private MJD_Organization _org = null!;
        private Company _company = null!;

        public JDConnection? JDConnection { get; set; }

        #region -- WPF View --
        public override System.Type WPFViewType()
        {
            return typeof(MyJohnDeere_Browser_View);
        }


        private string? _organizationName;
        public string? OrganizationName
        {
            get { return _organizationName; }
            set
            {
                _organizationName = value;
                RaisePropertyChanged("OrganizationName");
            }
        }

        private bool _expanded;
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                RaisePropertyChanged("Expanded");
            }
        }


        /// <summary>
        /// Holds the child farm view models. It is emptied and filled again on every load, not
        /// added to.
        /// </summary>
        public BindingList<MyJohnDeere_Browser_View_Organization_Farm_ViewModel> Farms { get; set; } = new();

        private bool _farmsExpanded;
        public bool FarmsExpanded
        {
            get { return _farmsExpanded; }
            set
            {
                _farmsExpanded = value;
                RaisePropertyChanged("FarmsExpanded");

                // Each time the value is set to true, a full reload runs, even if farms are
                // already loaded. Setting it to false keeps the current list.
                if (_farmsExpanded)
                {
                    GetFarms();
                }
            }
        }

        public BindingList<MyJohnDeere_Browser_View_Organization_Machine_ViewModel> Machines { get; set; } = new();

        private bool _machinesExpanded;
        public bool MachinesExpanded
        {
            get { return _machinesExpanded; }
            set
            {
                _machinesExpanded = value;
                RaisePropertyChanged("MachinesExpanded");

                if (_machinesExpanded)
                {
                    GetMachines();
                }
            }
        }




        #endregion

        #region -- this assigns objects --
        /// <summary>
        /// The name goes to the backing field without notification, so this must run before
        /// binding. That is the case, because the parent calls it before adding this item to
        /// Organizations. The user and company are kept so that child view models can get them.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company company, MJD_Organization org)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _company = company;

            _org = org;

            _organizationName = org.Name;


        }
        #endregion

        #region -- Commands --
        public System.Windows.Input.ICommand GetFarmsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    GetFarms();
                });
            }
        }

        /// <summary>
        /// Swallows any exception thrown while the load is started, for example by
        /// FromCurrentSynchronizationContext when the caller has no synchronization context.
        /// Failures inside the background refresh never reach this point.
        /// </summary>
        private void GetFarms()
        {
            try
            {
                TryGetFarms();
            }
            catch (Exception)
            {

            }
        }
        private void TryGetFarms()
        {
            bool refreshedSuccessfully = false;

            // The list is emptied at once, on the caller's thread, so the view shows no farms
            // while the refresh runs.
            ViewModelBase_Manager.ClearBindingList(Farms);

            // The continuation runs however the refresh ends. If RefreshFarms throws or returns
            // false, the flag stays false and the list stays empty. Because it is scheduled on the
            // captured context, Farms.Add runs on the thread that started the load, normally the
            // UI thread.
            Task.Run(async () => { refreshedSuccessfully = await _org.RefreshFarms().ConfigureAwait(true); }).ContinueWith((t) =>
            {
                if (!refreshedSuccessfully) return;

                foreach (MJD_Farm farm in _org.Farms)
                {
                    var view = new MyJohnDeere_Browser_View_Organization_Farm_ViewModel();
                    // Every child gets the same app, user and company as this node, plus the
                    // parent's current TabbedView, so that navigation started from a farm opens in
                    // the same tab host.
                    view.SetApp(App, _clientDeviceUser, _company, farm);
                    view.TabbedView = this.TabbedView;
                    Farms.Add(view);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public System.Windows.Input.ICommand GetMachinesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    GetMachines();
                });
            }
        }

        private void GetMachines()
        {
            try
            {
                TryGetMachines();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Works the same way as TryGetFarms, but for machines: it clears at once, refreshes in the
        /// background and, only on success, adds one view model per MJD_Machine on the captured
        /// context.
        /// </summary>
        private void TryGetMachines()
        {
            bool refreshedSuccessfully = false;

            ViewModelBase_Manager.ClearBindingList(Machines);

            Task.Run(async () => { refreshedSuccessfully = await _org.RefreshMachines().ConfigureAwait(true); }).ContinueWith((t) =>
            {
                if (!refreshedSuccessfully) return;

                foreach (MJD_Machine machine in _org.Machines)
                {
                    var view = new MyJohnDeere_Browser_View_Organization_Machine_ViewModel();
                    view.SetApp(App, _clientDeviceUser, _company, machine);
                    view.TabbedView = this.TabbedView;
                    Machines.Add(view);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Both child lists are cleared before the base teardown so that this node stops holding
        /// its children.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Farms);
            ViewModelBase_Manager.ClearBindingList(Machines);

            base.Dispose();
        }

        #endregion
        #region - child tab navs -
        /// <summary>
        /// Children copy TabbedView only when they are created. This pushes a changed TabbedView to
        /// the farms and machines already loaded, and a later reload picks up the new value on its
        /// own.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (MyJohnDeere_Browser_View_Organization_Farm_ViewModel farmViewModel in Farms)
            {
                farmViewModel.TabbedView = this.TabbedView;
            }

            foreach (MyJohnDeere_Browser_View_Organization_Machine_ViewModel machineViewModel in Machines)
            {
                machineViewModel.TabbedView = this.TabbedView;
            }
        }

        #endregion

    }


    /// <summary>
    /// The root of the browser, created with the injected user and server connection. SetApp then
    /// binds it to a company and starts loading organizations.
    /// </summary>
    [SRDITransient]
    public class MyJohnDeere_Browser_View_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private Company _company = null!;

        public JDConnection? JDConnection { get; set; }

        #region -- WPF View --
        public override System.Type WPFViewType()
        {
            return typeof(MyJohnDeere_Browser_View);
        }


        private string _companyName = "";
        public string CompanyName { get { return _companyName; } }


        public BindingList<MyJohnDeere_Browser_View_Organization_ViewModel> Organizations { get; set; } = new();

        #endregion

        public MyJohnDeere_Browser_View_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        #region -- this assigns objects --
        /// <summary>
        /// Every call creates a new JDConnection for the company and starts a fresh organization
        /// load, so switching companies means calling this again.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company)
        {
            App = app;
            _company = company;
            _companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");

            HeaderText = "MyJohnDeere - " + company.CompanyName;

            JDConnection = new JDConnection(
              new JDConnectionInfo(company.CompanyID, _clientDeviceUser, _serverConnection)
            );

            GetOrganizations();
        }
        #endregion

        #region -- Commands --
        public System.Windows.Input.ICommand GetOrganizationsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    GetOrganizations();
                });
            }
        }

        /// <summary>
        /// Unlike the farm and machine loads, this one clears the list only after a successful
        /// refresh, so a failed refresh keeps the organizations already shown. It has no try/catch
        /// around scheduling.
        /// </summary>
        private void GetOrganizations()
        {
            bool refreshedSuccessfully = false;

            Task.Run(async () => { refreshedSuccessfully = await JDConnection!.RefreshOrganizations().ConfigureAwait(true); }).ContinueWith((t) =>
            {
                // For example, if RefreshOrganizations throws, the continuation still runs, sees
                // false, and leaves Organizations unchanged.
                if (!refreshedSuccessfully) return;

                List<MJD_Organization> organizations = JDConnection!.Organizations;

                ViewModelBase_Manager.ClearBindingList(Organizations);

                foreach (MJD_Organization org in organizations)
                {
                    // Each organization node is built with the current TabbedView. Its farms and
                    // machines load later, when the node is expanded.
                    var view = new MyJohnDeere_Browser_View_Organization_ViewModel();
                    view.SetApp(App, _clientDeviceUser, _company, org);
                    view.TabbedView = this.TabbedView;
                    Organizations.Add(view);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        #endregion

        #region - child tab navs -
        /// <summary>
        /// Passes TabbedView down only one level. Each organization passes it on to its own farms
        /// and machines through its own override.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (MyJohnDeere_Browser_View_Organization_ViewModel organizationViewModel in Organizations)
            {
                organizationViewModel.TabbedView = this.TabbedView;
            }
        }
        #endregion
    }

}

/*
 * Shows company-wide mapping statistics for a chosen season, with totals and one
 * MappingStats_Farm_ViewModel per farm. The constructor fills the season list, and SetApp sets the
 * company and season without going through the Season setter and then requests statistics once.
 * Later season changes through the setter request them again. Each request runs on a worker task
 * whose continuation updates the properties on the calling thread's synchronization context, and
 * only the newest request's result is applied. A command opens the lorbebex area tab for the same
 * company.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace DalbeZo.Views.Mapping.MappingStatsScreen
{
    /// <summary>
    /// Interaction logic for MappingStats_View.xaml
    /// </summary>
    public partial class MappingStats_View : UserControl
    {
        public MappingStats_View()
        {
            InitializeComponent();
        }
    }

    //----------------------------------------------------------
    [SRDITransient]
    public class MappingStats_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Opens the tab shown by ViewAreaMappedByLorbeBexesCommand.
        /// </summary>
        readonly LorbebexAreaMapped_TabNavigator _lorbebexAreaMappedTabNavigator;

        CropRecordsClientDB.Company _company;
        /// <summary>
        /// Connection passed to every statistics request.
        /// </summary>
        MELLAREXServerConnection _serverConnection;
        ClientDeviceUser _clientDeviceUser;
        
        public override Type WPFViewType()
        {
            return typeof(MappingStats_View);
        }

        private String _companyName = "";
        public String CompanyName { get { return _companyName; } }

        private String _season = "";
        public String Season
        {
            get { return _season; }

            set
            {
                // Each season change through the setter starts a new request, which supersedes one
                // still running.
                _season = value;
                this.RaisePropertyChanged("Season");
                GetMappingStats();
            }
        }
        public BindingList<String> Seasons { get; set; } = new BindingList<String>();
        /// <summary>
        /// Count texts start as "loading..." and become numbers or "failed" when a request
        /// completes.
        /// </summary>
        private String _numMapped = "loading...";
        public String NumMapped
        {
            get { return _numMapped; }
            set { _numMapped = value; this.RaisePropertyChanged("NumMapped"); }
        }
        private String _numRemaining = "loading...";
        public String NumRemaining
        {
            get { return _numRemaining; }
            set { _numRemaining = value; this.RaisePropertyChanged("NumRemaining"); }
        }
        private String _numReady = "loading...";
        public String NumReady
        {
            get { return _numReady; }
            set { _numReady = value; this.RaisePropertyChanged("NumReady"); }
        }
        private String _totalMapping = "loading...";
        public String TotalMapping
        {
            get { return _totalMapping; }
            set { _totalMapping = value; this.RaisePropertyChanged("TotalMapping"); }
        }

        private long _readyAreaTotal = 0;

        public long ReadyAreaTotal
        {
            get { return _readyAreaTotal; }
            set { _readyAreaTotal = value; this.RaisePropertyChanged("ReadyAreaTotal"); } 
        }

        private Double _mappedAreaTotal = 0;

        public Double MappedAreaTotal
        {
            get { return _mappedAreaTotal; }
            set { _mappedAreaTotal = value; this.RaisePropertyChanged("MappedAreaTotal"); }
        }

        private Double _remainingAreaTotal = 0;

        public Double RemainingAreaTotal
        {
            get { return _remainingAreaTotal; }
            set { _remainingAreaTotal = value; this.RaisePropertyChanged("RemainingAreaTotal"); }
        }

        private Double _mappingAreaTotal = 0;

        public Double MappingAreaTotal
        {
            get { return _mappingAreaTotal; }
            set { _mappingAreaTotal = value;  this.RaisePropertyChanged("MappingAreaTotal"); } 
        }

        public BindingList<MappingStats_Farm_ViewModel> Farms { get; set; } = new BindingList<MappingStats_Farm_ViewModel>();

        /// <summary>
        /// Incremented for each request; a completed request whose number is no longer current is
        /// discarded.
        /// </summary>
        private int _statsRequestId = 0;

        public MappingStats_View_ViewModel(ClientDeviceUser  clientDeviceUser, MELLAREXServerConnection serverConnection, LorbebexAreaMapped_TabNavigator lorbebexAreaMappedTabNavigator) : base()
        {
            this._lorbebexAreaMappedTabNavigator = lorbebexAreaMappedTabNavigator;
            _clientDeviceUser = clientDeviceUser;
            this._serverConnection = serverConnection;
            GetSeasons();
        }

        public void SetApp(CropRecordsApp app, CropRecordsClientDB.Company company, String season)
        {
            this.App = app;
            _company = company;

            _companyName = _company.CompanyName;
            this.RaisePropertyChanged("CompanyName");
            // Setting the backing field and then requesting once below avoids the second request
            // that the Season setter would start.
            this._season = season;
            this.RaisePropertyChanged("Season");
            this.HeaderText = String.Format($"Mapping Stats");
            GetMappingStats();
        }

        private void GetSeasons()
        {
            String currentSeason = string.Empty;

            // SetSeasonData fills Seasons and receives _season by reference, so the setter and its
            // request are bypassed.
            ViewModelHelpers.SetSeasonData(Seasons, ref this._season, ref currentSeason);

            this.RaisePropertyChanged("Season");
        }

        private void GetMappingStats()
        {
            // The display is reset before the new request so earlier numbers are not shown as
            // current.
            NumMapped = "loading...";
            NumReady = "loading...";
            NumRemaining = "loading...";
            MappedAreaTotal = 0;
            ReadyAreaTotal = 0;
            MappingAreaTotal = 0;
            RemainingAreaTotal = 0;

            GetCompanyMappingStats2ResultDTO result = null;
            // Two quick season changes make requests 1 and 2; when request 1 finishes the counter
            // reads 2, so its result is dropped.
            int requestId = ++_statsRequestId;
            // The continuation is scheduled on the caller's synchronization context, so this
            // method must run on a thread that has one, such as the UI thread, and the property
            // and Farms updates then run on that thread.
            Task.Run(async () =>
            {
                 result = await GetCompanyMappingStats2Request.GetCompanyMappingStats2(_serverConnection, this._season);
            }).ContinueWith((t) =>
            {
                if (requestId != _statsRequestId)
                {
                    // Reading Exception marks a stale faulted task's error as observed, so it is
                    // not raised as an unobserved task exception.
                    var ignored = t.Exception;
                    return;
                }

                // The request catches its own errors and returns null, e.g. when the network is
                // down or the session has expired, so a null result, like one with Errors set, is
                // shown as failed.
                if (result == null || result.Errors)
                {
                    NumMapped = "failed";
                    NumReady = "failed";
                    NumRemaining = "failed";
                    TotalMapping = "failed";
                    return;
                }

                if (!result.Errors)
                {
                    NumMapped = result.NumMapped.ToString();
                    MappedAreaTotal = result.MappedAreaTotal;

                    NumReady = result.NumReady.ToString();
                    ReadyAreaTotal = result.ReadyAreaTotal;

                    // Remaining is computed from the totals: NumToMap 40 and NumMapped 25 give
                    // "15".
                    NumRemaining = (result.NumToMap - result.NumMapped).ToString();
                    RemainingAreaTotal = result.RemainingAreaTotal; 

                    TotalMapping = result.NumToMap.ToString();
                    // Total area is mapped plus remaining, using the values just set.
                    MappingAreaTotal = MappedAreaTotal + RemainingAreaTotal;

                    // Old farm rows are cleared before the new result's farms are added.
                    CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<MappingStats_Farm_ViewModel>(Farms);

                    foreach (CropRecordsPCL.Sync.ServerSync_GetCompanyMappingStats_Farm_V1 farm in result.Farms)
                    {
                        var farmVM = new MappingStats_Farm_ViewModel();
                        farmVM.SetApp(this.App, _company, _season, _clientDeviceUser, farm);
                        Farms.Add(farmVM);
                    }
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());

        }

        public override void Dispose()
        {
            // Farm rows are cleared before base disposal.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<MappingStats_Farm_ViewModel>(Farms);
            base.Dispose();
        }

        public System.Windows.Input.ICommand ViewAreaMappedByLorbeBexesCommand
        {

            get
            {
                // Each get returns a new command, and the lambda opens the tab synchronously.
                return new DelegateCommand(async () =>
                {
                    this.DisplayAreaMappedByLorbeBexes();
                });
            }
        }

        private void DisplayAreaMappedByLorbeBexes()
        {
            try
            {
                // Opens the lorbebex area tab for the same company. Exceptions are logged and then
                // rethrown to the caller.
                _lorbebexAreaMappedTabNavigator.DisplayLorbebexAreaMapped(TabbedView, _company.CompanyID);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}

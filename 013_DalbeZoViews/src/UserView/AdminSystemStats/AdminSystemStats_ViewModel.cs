/*
 * Loads server-wide statistics for the admin stats screen and exposes them as bindable properties.
 * SetApp stores the app and calls LoadData, which runs GetSystemStats. There, two server requests
 * run one after the other in the background. A continuation on the UI context then copies the
 * stats into the properties and rebuilds the per-crop-year CropYearSummaries list. It also counts
 * companies with a SWAT certification or with a Climate FieldView or John Deere integration. Until
 * a load succeeds, every value keeps its default, such as zero or the string "0"; CropYearSummary
 * is the row type of that list.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;


namespace DalbeZo.Views.UserView.AdminSystemStats;
[SRDITransient]
public class AdminSystemStats_ViewModel : ViewModelBase
{
    ClientDeviceUser _clientDeviceUser;
    MELLAREXServerConnection _srServerConnection;
    /// <summary>
    /// Returns AdminSystemStatsWPF as the view type for this view model.
    /// </summary>
    public override Type WPFViewType() { return typeof(AdminSystemStatsWPF); }

    private long _TotalActiveUsers = 0;

    public long TotalActiveUsers
    {
        get { return _TotalActiveUsers; }
        set
        {
            _TotalActiveUsers = value;
            OnPropertyChanged("TotalActiveUsers");
        }
    }
    /// <summary>
    /// Holds text, not a number: GetSystemStats stores the byte total already formatted by
    /// BytesHelper.BytesToFileSizeString.
    /// </summary>
    private string _TotalFileSyncBytes = "0";

    public string TotalFileSyncBytes
    {
        get { return _TotalFileSyncBytes; }
        set
        {
            _TotalFileSyncBytes = value;
            OnPropertyChanged("TotalFileSyncBytes");
        }
    }

    /// <summary>
    /// One row per crop year returned by the server, replaced on each successful load.
    /// </summary>
    public BindingList<CropYearSummary> CropYearSummaries { get; set; } = new BindingList<CropYearSummary>();

	public AdminSystemStats_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection) 
	{
        this._clientDeviceUser = clientDeviceUser;
        this._srServerConnection = serverConnection;

        // HeaderText is set once here; loading never changes it.
        this.HeaderText = "System Stats";
	}

    /// <summary>
    /// This and the device and user counters below are copied one to one from the server result;
    /// none is computed on the client.
    /// </summary>
    private long _DevicesSynchedInLastDay;

    public long DevicesSynchedInLastDay
    {
        get { return _DevicesSynchedInLastDay; }
        set
        {
            _DevicesSynchedInLastDay = value;
            OnPropertyChanged("DevicesSynchedInLastDay");
        }
    }
    private long _DevicesSynchedInLastWeek;

    public long DevicesSynchedInLastWeek
    {
        get { return _DevicesSynchedInLastWeek; }
        set
        {
            _DevicesSynchedInLastWeek = value;
            OnPropertyChanged("DevicesSynchedInLastWeek");
        }
    }
    private long _DevicesSynchedInLastMonth;

    public long DevicesSynchedInLastMonth
    {
        get { return _DevicesSynchedInLastMonth; }
        set
        {
            _DevicesSynchedInLastMonth = value;
            OnPropertyChanged("DevicesSynchedInLastMonth");
        }
    }
    private long _DevicesSynchedInLast3Months;

    public long DevicesSynchedInLast3Months
    {
        get { return _DevicesSynchedInLast3Months; }
        set
        {
            _DevicesSynchedInLast3Months = value;
            OnPropertyChanged("DevicesSynchedInLast3Months");
        }
    }
    /// <summary>
    /// Per-platform counts are stored as the server reports them and are not checked against the
    /// totals.
    /// </summary>
    private long _iOSDevicesSynchedInLast3Months;

    public long iOSDevicesSynchedInLast3Months
    {
        get { return _iOSDevicesSynchedInLast3Months; }
        set
        {
            _iOSDevicesSynchedInLast3Months = value;
            OnPropertyChanged("iOSDevicesSynchedInLast3Months");
        }
    }
    private long _androidDevicesSynchedInLast3Months;

    public long androidDevicesSynchedInLast3Months
    {
        get { return _androidDevicesSynchedInLast3Months; }
        set
        {
            _androidDevicesSynchedInLast3Months = value;
            OnPropertyChanged("androidDevicesSynchedInLast3Months");
        }
    }
    private long _windowsDevicesSynchedInLast3Months;

    public long windowsDevicesSynchedInLast3Months
    {
        get { return _windowsDevicesSynchedInLast3Months; }
        set
        {
            _windowsDevicesSynchedInLast3Months = value;
            OnPropertyChanged("windowsDevicesSynchedInLast3Months");
        }
    }
    private long _NumberOfUsersInLastMonth;

    public long NumberOfUsersInLastMonth
    {
        get { return _NumberOfUsersInLastMonth; }
        set
        {
            _NumberOfUsersInLastMonth = value;
            OnPropertyChanged("NumberOfUsersInLastMonth");
        }
    }
    private long _NumberOfUsersInLast3Months;

    public long NumberOfUsersInLast3Months
    {
        get { return _NumberOfUsersInLast3Months; }
        set
        {
            _NumberOfUsersInLast3Months = value;
            OnPropertyChanged("NumberOfUsersInLast3Months");
        }
    }

    private long _DevicesSynchedInLastYear;

    public long DevicesSynchedInLastYear
    {
        get { return _DevicesSynchedInLastYear; }
        set
        {
            _DevicesSynchedInLastYear = value;
            OnPropertyChanged("DevicesSynchedInLastYear");
        }
    }
    private long _iOSDevicesSynchedInLastYear;

    public long iOSDevicesSynchedInLastYear
    {
        get { return _iOSDevicesSynchedInLastYear; }
        set
        {
            _iOSDevicesSynchedInLastYear = value;
            OnPropertyChanged("iOSDevicesSynchedInLastYear");
        }
    }
    private long _androidDevicesSynchedInLastYear;

    public long androidDevicesSynchedInLastYear
    {
        get { return _androidDevicesSynchedInLastYear; }
        set
        {
            _androidDevicesSynchedInLastYear = value;
            OnPropertyChanged("androidDevicesSynchedInLastYear");
        }
    }
    private long _windowsDevicesSynchedInLastYear;

    public long windowsDevicesSynchedInLastYear
    {
        get { return _windowsDevicesSynchedInLastYear; }
        set
        {
            _windowsDevicesSynchedInLastYear = value;
            OnPropertyChanged("windowsDevicesSynchedInLastYear");
        }
    }
    private long _NumberOfUsersInLastYear;

    public long NumberOfUsersInLastYear
    {
        get { return _NumberOfUsersInLastYear; }
        set
        {
            _NumberOfUsersInLastYear = value;
            OnPropertyChanged("NumberOfUsersInLastYear");
        }
    }

    /// <summary>
    /// Every call starts a new load, so the figures refresh each time the app is set.
    /// </summary>
    public void SetApp(CropRecordsApp app)
    {
        App = app;
        
        LoadData();
    }

    public void LoadData()
    {
        GetSystemStats();
    }

    
    /// <summary>
    /// Call on a thread with a synchronization context, normally the UI thread;
    /// TaskScheduler.FromCurrentSynchronizationContext throws without one.
    /// </summary>
    public void GetSystemStats()
    {
        AdminGetSystemStatsResultDTO? getSystemStatsResult = null;
        AdminGetCertificationsResultDTO? getCertificationsResult = null;

        Task.Run(async () =>
        {
            // The certifications request starts only after the stats request finishes; if the
            // first throws, the second is skipped and both results stay null.
            getSystemStatsResult = await AdminGetSystemStatsRequest.GetAdminSystemStats(_srServerConnection);
            getCertificationsResult = await AdminGetCertificationsRequest.AdminGetCertifications(_srServerConnection);
        }).ContinueWith(t => 
        {
            // Both results must be present; if either request returned nothing or threw, no
            // property or list is touched and the previous figures stay on screen.
            if (getSystemStatsResult != null && getCertificationsResult !=null)
            {
                // Cleared before refilling, so a reload replaces the rows instead of appending;
                // rows follow the server's order.
                CropYearSummaries.Clear();
                foreach (var cropYearStat in getSystemStatsResult.Result.CropYearStats)
                {
                    var cropYearSummary = new CropYearSummary();
                    cropYearSummary.CropYear = cropYearStat.CropYear;
                    cropYearSummary.TotalAcres = cropYearStat.TotalAcres;
                    cropYearSummary.TotalFarms = cropYearStat.TotalFarms;
                    cropYearSummary.TotalFields = cropYearStat.TotalFields;

                    this.CropYearSummaries.Add(cropYearSummary);
                }

                // The raw byte count is turned into a readable size string before it is stored.
                this.TotalFileSyncBytes = CropRecordsPCL.Helper.BytesHelper.BytesToFileSizeString(getSystemStatsResult.Result.TotalFileSyncFileBytes);

                this.TotalActiveUsers = getSystemStatsResult.Result.NumberOfActiveUsers;
                this.DevicesSynchedInLastDay = getSystemStatsResult.Result.DevicesSynchedInLastDay;
                this.DevicesSynchedInLastWeek = getSystemStatsResult.Result.DevicesSynchedInLastWeek;
                this.DevicesSynchedInLastMonth = getSystemStatsResult.Result.DevicesSynchedInLastMonth;
                this.DevicesSynchedInLast3Months = getSystemStatsResult.Result.DevicesSynchedInLast3Months;
                this.iOSDevicesSynchedInLast3Months = getSystemStatsResult.Result.iOSDevicesSynchedInLast3Months;
                this.androidDevicesSynchedInLast3Months = getSystemStatsResult.Result.androidDevicesSynchedInLast3Months;
                this.windowsDevicesSynchedInLast3Months = getSystemStatsResult.Result.windowsDevicesSynchedInLast3Months;
                this.NumberOfUsersInLastMonth = getSystemStatsResult.Result.NumberOfUsersInLastMonth;
                this.NumberOfUsersInLast3Months = getSystemStatsResult.Result.NumberOfUsersInLast3Months;

                this.DevicesSynchedInLastYear = getSystemStatsResult.Result.DevicesSynchedInLastYear;
                this.iOSDevicesSynchedInLastYear = getSystemStatsResult.Result.iOSDevicesSynchedInLastYear;
                this.androidDevicesSynchedInLastYear = getSystemStatsResult.Result.androidDevicesSynchedInLastYear;
                this.windowsDevicesSynchedInLastYear = getSystemStatsResult.Result.windowsDevicesSynchedInLastYear;
                this.NumberOfUsersInLastYear = getSystemStatsResult.Result.NumberOfUsersInLastYear;

                // Reset to zero before counting, so a reload does not add to the previous totals.
                SWATCertifiedCount = 0;
                ClimateFieldViewIntegrationCount = 0;
                JohnDeereIntegrationCount = 0;

                // Each company adds at most one to each counter. Example: company A has SWAT
                // Certified and a John Deere integration, B has SWAT Uncertified and two Climate
                // FieldView entries, and C has neither; the counts are SWAT 1, Climate FieldView
                // 1, John Deere 1.
                foreach (var companyCert in getCertificationsResult.Result.Companies)
                {
                    // Only the first SWAT entry of a company is checked, and any category other
                    // than exactly "Uncertified" counts; a company with no SWAT entry is not
                    // counted.
                    var swatCert = companyCert.Certifications.FirstOrDefault(x => x.CertificationType == "SWAT");
                    if (swatCert != null && swatCert.CertificationCategory != "Uncertified")
                        SWATCertifiedCount++;

                    // Type names are matched with C# string equality, which is exact and
                    // case-sensitive.
                    if (companyCert.Integrations.Exists(x => x.Type == "Climate FieldView"))
                        ClimateFieldViewIntegrationCount++;

                    if (companyCert.Integrations.Exists(x => x.Type == "John Deere"))
                        JohnDeereIntegrationCount++;
                }
            }
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Starts false; GetSystemStats does not change it.
    /// </summary>
    private bool _EnableSharingButton = false;

    public bool EnableSharingButton
    {
        get { return _EnableSharingButton; }
        set
        {
            _EnableSharingButton = value;
            OnPropertyChanged("EnableSharingButton");
        }
    }

    /// <summary>
    /// Created on first read and reused afterwards, so bindings always see the same command
    /// instance.
    /// </summary>
    private System.Windows.Input.ICommand? shareCommand;

    public System.Windows.Input.ICommand ShareCommand
    {
        get
        {
            if (shareCommand == null)
                shareCommand = new DelegateCommand(ShareButtonPressed);

            return shareCommand;
        }
    }

    /// <summary>
    /// Set by GetSystemStats to the number of companies whose first SWAT certification is not
    /// Uncertified.
    /// </summary>
    private int swatCertifiedCount = 0;

    public int SWATCertifiedCount
    {
        get { return swatCertifiedCount; }
        set
        {
            swatCertifiedCount = value;
            this.RaisePropertyChanged("SWATCertifiedCount");
        }
    }
    /// <summary>
    /// Number of companies with at least one Climate FieldView integration, counted by
    /// GetSystemStats.
    /// </summary>
    private int climateFieldViewIntegrationCount = 0;

    public int ClimateFieldViewIntegrationCount
    {
        get { return climateFieldViewIntegrationCount; }
        set
        {
            climateFieldViewIntegrationCount = value;
            this.RaisePropertyChanged("ClimateFieldViewIntegrationCount");
        }
    }

    /// <summary>
    /// Number of companies with at least one John Deere integration, counted by GetSystemStats.
    /// </summary>
    private int johnDeereIntegrationCount = 0;

    public int JohnDeereIntegrationCount
    {
        get { return johnDeereIntegrationCount; }
        set
        {
            johnDeereIntegrationCount = value;
            this.RaisePropertyChanged("JohnDeereIntegrationCount");
        }
    }

    private void ShareButtonPressed()
    {
    }


    public override void Dispose()
    {
        // Empties the crop-year list through the shared manager before the base disposal.
        ViewModelBase_Manager.ClearBindingList<CropYearSummary>(CropYearSummaries);

        base.Dispose();
    }

}

/// <summary>
/// Bindable row for one crop year's totals. GetSystemStats creates one per server entry and sets
/// every property through its setter, so each raises a change event.
/// </summary>
public class CropYearSummary : ViewModelBase
	{
        private int _CropYear;

        public int CropYear
        {
            get { return _CropYear; }
            set
            {
                _CropYear = value;
                this.RaisePropertyChanged("CropYear");
            }
        }

        private long _TotalAcres;

        public long TotalAcres
        {
            get { return _TotalAcres; }
            set
            {
                _TotalAcres = value;
                this.RaisePropertyChanged("TotalAcres");
            }
        }

        private long _TotalFarms;

        public long TotalFarms
        {
            get { return _TotalFarms; }
            set
            {
                _TotalFarms = value;
            this.RaisePropertyChanged("TotalFarms");
            }
        }

        private long _TotalFields;

        public long TotalFields
        {
            get { return _TotalFields; }
            set
            {
                _TotalFields = value;
            this.RaisePropertyChanged("TotalFields");
            }
        }


	}

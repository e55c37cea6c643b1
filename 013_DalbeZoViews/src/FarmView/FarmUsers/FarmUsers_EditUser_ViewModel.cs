/*
 * Shows one farm contact and sends changes to their role flags to the server as soon as a checkbox
 * toggles. SetFarmContact loads the contact. It writes the flag backing fields directly, so
 * loading does not trigger a save, and keeps the contact object as the last state the server
 * accepted. Each flag setter calls SaveChanges, which merges rapid toggles on a background task
 * into as few SaveChanges2 calls as it can. SaveChanges2 sends the full flag set only when it
 * differs from that snapshot, then updates the snapshot and notifies the farm's event source.
 */
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.FarmUsers;

[SRDITransient()]
public class FarmUsers_EditUser_ViewModel : ViewModelBase
{
    private CropRecordsClientDB.Farm_Desktop? _farm = null;
    private CropRecordsClientDB.ClientDeviceUser? _clientDeviceUser;
    private MELLAREXServerConnection? _serverConnection = null;

    public override Type WPFViewType()
    {
        return typeof(FarmUsers_EditUser_View);
    }
    private Guid FarmContactID = Guid.Empty;
    public override Guid ID { get { return FarmContactID; } }
    /// <summary>
    /// Holds the last flag values the server accepted. SaveChanges2 compares against it and
    /// overwrites it after each successful request, so SetFarmContact must set it before any flag
    /// changes.
    /// </summary>
    private CropRecordsPCL.Sync.ServerSync_GetUsersForFarm_User_V1? _farmUser = null;

    private string _contactName = "";
    public string ContactName
    {
        get { return _contactName; }
        set
        {
            _contactName = value;
            RaisePropertyChanged(nameof(ContactName));
        }
    }

    private string _companyName = "";
    public string CompanyName
    {
        get { return _companyName; }
        set
        {
            _companyName = value;
            RaisePropertyChanged(nameof(CompanyName));
        }
    }

    private string _email = "";
    public string Email
    {
        get { return _email; }
        set
        {
            _email = value;
            RaisePropertyChanged(nameof(Email));
        }
    }
    private bool _isConsultant = false;
    public bool IsConsultant
    {
        get { return _isConsultant; }
        // Every role flag setter saves straight away. AccountDisabled below is the exception.
        set { _isConsultant = value; RaisePropertyChanged(nameof(IsConsultant)); SaveChanges(); }
    }
    private bool _isFarmer = false;
    public bool IsFarmer
    {
        get { return _isFarmer; }
        set { _isFarmer = value; RaisePropertyChanged(nameof(IsFarmer)); SaveChanges(); }
    }

    private bool _isSprayOperator = false;
    public bool IsSprayOperator
    {
        get { return _isSprayOperator; }
        set { _isSprayOperator = value; RaisePropertyChanged(nameof(IsSprayOperator)); SaveChanges(); }
    }

    private bool _isHarvestOperator = false;
    public bool IsHarvestOperator
    {
        get { return _isHarvestOperator; }
        set { _isHarvestOperator = value; RaisePropertyChanged(nameof(IsHarvestOperator)); SaveChanges(); }
    }

    private bool _isVariableRateOperator = false;
    public bool IsVariableRateOperator
    {
        get { return _isVariableRateOperator; }
        set { _isVariableRateOperator = value; RaisePropertyChanged(nameof(IsVariableRateOperator)); SaveChanges(); }
    }

    private bool _isSeederOperator = false;
    public bool IsSeederOperator
    {
        get { return _isSeederOperator; }
        set { _isSeederOperator = value; RaisePropertyChanged(nameof(IsSeederOperator)); SaveChanges(); }
    }

    private bool _isSoilTestOperator = false;
    public bool IsSoilTestOperator
    {
        get { return _isSoilTestOperator; }
        set { _isSoilTestOperator = value; RaisePropertyChanged(nameof(IsSoilTestOperator)); SaveChanges(); }
    }

    private bool _isFieldOperator = false;
    public bool IsFieldOperator
    {
        get { return _isFieldOperator; }
        set { _isFieldOperator = value; RaisePropertyChanged(nameof(IsFieldOperator)); SaveChanges(); }
    }

    private bool _isFertilizerOperator = false;
    public bool IsFertilizerOperator
    {
        get { return _isFertilizerOperator; }
        set { _isFertilizerOperator = value; RaisePropertyChanged(nameof(IsFertilizerOperator)); SaveChanges(); }
    }

    private bool _isFieldScoutingOperator = false;
    public bool IsFieldScoutingOperator
    {
        get { return _isFieldScoutingOperator; }
        set { _isFieldScoutingOperator = value; RaisePropertyChanged(nameof(IsFieldScoutingOperator)); SaveChanges(); }
    }

    private bool _accountDisabled = false;
    /// <summary>
    /// Display only: changing it raises notification but sends nothing to the server.
    /// </summary>
    public bool AccountDisabled
    {
        get { return _accountDisabled; }
        set { _accountDisabled = value; RaisePropertyChanged(nameof(AccountDisabled)); }
    }

    public FarmUsers_EditUser_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
    {
        HeaderText = "Farm User";
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
    }
    public void SetFarmContact(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm, CropRecordsPCL.Sync.ServerSync_GetUsersForFarm_User_V1 farmUser)
    {
        App = app;
        _farm = farm;
        ContactName = farmUser.FullName;
        Email = farmUser.Email;
        CompanyName = farmUser.CompanyName;

        // Sets backing fields and raises notifications explicitly instead of using the setters, so
        // filling in the form never calls SaveChanges.
        _isConsultant = farmUser.IsConsultant;
        RaisePropertyChanged(nameof(IsConsultant));
        _isFarmer = farmUser.IsFarmer;
        RaisePropertyChanged(nameof(IsFarmer));
        _isSprayOperator = farmUser.IsSprayOperator;
        RaisePropertyChanged(nameof(IsSprayOperator));
        _isHarvestOperator = farmUser.IsHarvestOperator;
        RaisePropertyChanged(nameof(IsHarvestOperator));
        _isVariableRateOperator = farmUser.IsVariableRateOperator;
        RaisePropertyChanged(nameof(IsVariableRateOperator));
        _isSeederOperator = farmUser.IsSeederOperator;
        RaisePropertyChanged(nameof(IsSeederOperator));
        _isSoilTestOperator = farmUser.IsSoilTestOperator;
        RaisePropertyChanged(nameof(IsSoilTestOperator));
        _isFieldOperator = farmUser.IsFieldOperator;
        RaisePropertyChanged(nameof(IsFieldOperator));
        _isFertilizerOperator = farmUser.IsFertilizerOperator;
        RaisePropertyChanged(nameof(IsFertilizerOperator));
        _isFieldScoutingOperator = farmUser.IsFieldScoutingOperator;
        RaisePropertyChanged(nameof(IsFieldScoutingOperator));
        AccountDisabled = farmUser.AccountDisabled;
        // Stored after the fields are copied, so the snapshot and fields start out equal and the
        // first comparison finds no change.
        _farmUser = farmUser;
        HeaderText = ContactName;
    }
    public ICommand EditCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                return;
            });
        }
    }
    /// <summary>
    /// needsSaved means a flag changed since the last send started, and saving means a worker loop
    /// is running. Both are read and written only under _saveLock.
    /// </summary>
    bool needsSaved = true;
    bool saving = false;
    private readonly object _saveLock = new object();
    private void SaveChanges()
    {
        // Runs on the thread pool without being awaited, so the setter returns at once.
        _ = Task.Run(async () =>
        {
            lock (_saveLock)
            {
                needsSaved = true;
                // The running worker will see needsSaved and save again, so this call can exit.
                if (saving)
                    return;
                saving = true;
            }
            // Example with three quick toggles: the first starts the worker and sends, and the
            // second and third set needsSaved and return. When the first send ends, the worker
            // clears needsSaved, sends once more with the latest fields, finds nothing pending and
            // exits. That makes two requests for three changes.
            while (true)
            {
                lock (_saveLock)
                {
                    // saving is cleared under the same lock that checks needsSaved, so a new
                    // toggle is either seen here or starts a fresh worker, and no change is lost.
                    if (!needsSaved)
                    {
                        saving = false;
                        return;
                    }
                    // Cleared before sending, so a toggle during the await sets it again and
                    // forces another pass.
                    needsSaved = false;
                }
                try
                {
                    await SaveChanges2();
                }
                catch (Exception ex)
                {
                    // An exception is only written to debug output. Because _farmUser keeps its
                    // old values, the next save resends the whole difference.
                    System.Diagnostics.Debug.WriteLine(ex);
                }
            }
        });
    }
    private async Task SaveChanges2()
    {
        bool madechanges = false;

        // A difference in any one of the ten role flags is enough. AccountDisabled is not compared
        // or sent.
        if (_isConsultant != _farmUser.IsConsultant || _isFarmer != _farmUser.IsFarmer || _isSprayOperator != _farmUser.IsSprayOperator || _isHarvestOperator != _farmUser.IsHarvestOperator ||
            _isVariableRateOperator != _farmUser.IsVariableRateOperator || _isSeederOperator != _farmUser.IsSeederOperator || _isSoilTestOperator != _farmUser.IsSoilTestOperator
            || _isFieldOperator != _farmUser.IsFieldOperator || _isFertilizerOperator != _farmUser.IsFertilizerOperator || _isFieldScoutingOperator != _farmUser.IsFieldScoutingOperator)
        {
            madechanges = true;
        }
        if (madechanges == true)
        {
            // The fields are copied first so that the values sent and the values written back into
            // the snapshot match, even if a setter changes a field during the await.
            bool consultant = _isConsultant, farmer = _isFarmer, sprayOperator = _isSprayOperator, harvestOperator = _isHarvestOperator, variableRateOperator = _isVariableRateOperator,
                seederOperator = _isSeederOperator, soilTestOperator = _isSoilTestOperator, fieldOperator = _isFieldOperator, fertilizerOperator = _isFertilizerOperator, fieldScoutingOperator = _isFieldScoutingOperator;
            // Returns a pair: Item1 is the request that was sent and Item2 is the server result.
            var setPermissionRequest = await CropRecordsPCL.ServerConnection.SetFarmContactPermissionsRequest.SetFarmContactPermissions(_serverConnection, _farmUser.FarmContactID, consultant, farmer, sprayOperator, harvestOperator, variableRateOperator, seederOperator,
                soilTestOperator, fieldOperator, fertilizerOperator, fieldScoutingOperator);
            var request = setPermissionRequest.Item1;
            var result = setPermissionRequest.Item2;

            // If the result is null, the snapshot keeps its old values, so the difference remains
            // and a later save sends it again.
            if (result != null)
            {
                _farmUser.IsConsultant = consultant;
                _farmUser.IsFarmer = farmer;
                _farmUser.IsSprayOperator = sprayOperator;
                _farmUser.IsHarvestOperator = harvestOperator;
                _farmUser.IsVariableRateOperator = variableRateOperator;
                _farmUser.IsSeederOperator = seederOperator;
                _farmUser.IsSoilTestOperator = soilTestOperator;
                _farmUser.IsFieldOperator = fieldOperator;
                _farmUser.IsFertilizerOperator = fertilizerOperator;
                _farmUser.IsFieldScoutingOperator = fieldScoutingOperator;
                // Passes the sent request to the farm database's event source, if one exists, so
                // other listeners learn of the permission change.
                _farm.DBInfo.CREventSource?.ServerSync_SetFarmContactPermissionsRequest_Changed(request);
            }
        }
    }
    public int CompareTo(FarmUsers_User_View_ViewModel other) { return ContactName.CompareTo(other.ContactName); }
}

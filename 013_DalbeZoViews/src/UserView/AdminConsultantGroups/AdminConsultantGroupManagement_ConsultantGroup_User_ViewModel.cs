/*
 * Represents one user of a consultant group as a row of bindable name and role fields. SetApp
 * copies a server user record into the properties and keeps the record itself, which the two
 * administrator labels read directly, so SetApp must run before those labels are bound.
 * ToggleSetAsAdministratorCommand flips the company administrator flag on the server and updates
 * the kept record only on success. EditUserCommand opens the user's tab by user name. Rows sort by
 * UserName.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminConsultantGroups;
[SRDITransient]
public class AdminConsultantGroupManagement_ConsultantGroup_User_ViewModel
    : ViewModelBase, IComparable<AdminConsultantGroupManagement_ConsultantGroup_User_ViewModel>
{
    private AdminUserManagement_User_TabNavigator _adminUserManagementUserTabNavigator;
    private MELLAREXServerConnection _serverConnection;
    private ClientDeviceUser clientDeviceUser;
    /// <summary>
    /// Server record kept from SetApp. The administrator labels and the toggle read and change its
    /// flags, not the bound role properties.
    /// </summary>
    private ServerSync_ConsultantGroupManagement_GetConsultantGroup_User_V1 _user;

    public AdminConsultantGroupManagement_ConsultantGroup_User_ViewModel(
        AdminUserManagement_User_TabNavigator adminUserManagementUserTabNavigator,
        MELLAREXServerConnection serverConnection)
    {
        _adminUserManagementUserTabNavigator = adminUserManagementUserTabNavigator;
        _serverConnection = serverConnection;
        // Start as empty strings so FullName and CompareTo have non-null text before SetApp runs.
        _userName = "";
        _FirstName = "";
        _LastName = "";
        _DeletionStatus = "";
    }


    private string _userName;
    public string UserName
    {
        get { return _userName; }
        set
        {
            _userName = value;
            RaisePropertyChanged(nameof(UserName));
        }
    }

    private string _FirstName;
    public string FirstName
    {
        get { return _FirstName; }
        set
        {
            // FullName depends on both name parts, so its change is raised only when SetProperty
            // reports that FirstName actually changed.
            if (SetProperty(ref _FirstName, value, nameof(FirstName)))
            {
                RaisePropertyChanged(nameof(FullName));
            }
        }
    }
    private string _LastName;
    public string LastName
    {
        get { return _LastName; }
        set
        {
            if (SetProperty(ref _LastName, value, nameof(LastName)))
            {
                RaisePropertyChanged(nameof(FullName));
            }
        }
    }

    /// <summary>
    /// Computed on each read: first "A" and last "B" give "A B"; with both empty the result is a
    /// single space.
    /// </summary>
    public string FullName
    {
        get { return _FirstName + " " + _LastName; }
    }


    private bool _IsConsultant;
    public bool IsConsultant
    {
        get { return _IsConsultant; }
        set
        {
            _IsConsultant = value;
            RaisePropertyChanged(nameof(IsConsultant));
        }
    }

    private bool _IsFarmer;
    public bool IsFarmer
    {
        get { return _IsFarmer; }
        set
        {
            _IsFarmer = value;
            RaisePropertyChanged(nameof(IsFarmer));
        }
    }

    private bool _IsSprayOperator;
    public bool IsSprayOperator
    {
        get { return _IsSprayOperator; }
        set
        {
            _IsSprayOperator = value;
            RaisePropertyChanged(nameof(IsSprayOperator));
        }
    }

    private bool _IsHarvester;
    public bool IsHarvester
    {
        get { return _IsHarvester; }
        set
        {
            _IsHarvester = value;
            RaisePropertyChanged(nameof(IsHarvester));
        }
    }

    private bool _IsVariableRateOperator;
    public bool IsVariableRateOperator
    {
        get { return _IsVariableRateOperator; }
        set
        {
            _IsVariableRateOperator = value;
            RaisePropertyChanged(nameof(IsVariableRateOperator));
        }
    }

    private bool _WholeFarmPermission;
    public bool WholeFarmPermission
    {
        get { return _WholeFarmPermission; }
        set
        {
            _WholeFarmPermission = value;
            RaisePropertyChanged(nameof(WholeFarmPermission));
        }
    }

    private bool _Active;
    public bool Active
    {
        get { return _Active; }
        set
        {
            _Active = value;
            RaisePropertyChanged(nameof(Active));
        }
    }

    private bool _IsSeederOperator;
    public bool IsSeederOperator
    {
        get { return _IsSeederOperator; }
        set
        {
            _IsSeederOperator = value;
            RaisePropertyChanged(nameof(IsSeederOperator));
        }
    }


    private bool _IsSoilTestOperator;
    public bool IsSoilTestOperator
    {
        get { return _IsSoilTestOperator; }
        set
        {
            _IsSoilTestOperator = value;
            RaisePropertyChanged(nameof(IsSoilTestOperator));
        }
    }

    private bool _IsFieldOperator;
    public bool IsFieldOperator
    {
        get { return _IsFieldOperator; }
        set
        {
            _IsFieldOperator = value;
            RaisePropertyChanged(nameof(IsFieldOperator));
        }
    }

    private bool _IsFertilizerOperator;
    public bool IsFertilizerOperator
    {
        get { return _IsFertilizerOperator; }
        set
        {
            _IsFertilizerOperator = value;
            RaisePropertyChanged(nameof(IsFertilizerOperator));
        }
    }

    private bool _IsFieldScoutingOperator;
    public bool IsFieldScoutingOperator
    {
        get { return _IsFieldScoutingOperator; }
        set
        {
            _IsFieldScoutingOperator = value;
            RaisePropertyChanged(nameof(IsFieldScoutingOperator));
        }
    }

    private string _DeletionStatus;
    public string DeletionStatus
    {
        get { return _DeletionStatus; }
        set
        {
            _DeletionStatus = value;
            OnPropertyChanged("DeletionStatus");
        }
    }

    /// <summary>
    /// Empty unless the record marks the user as company administrator; then the record's
    /// IsConsultant picks the label, e.g. an administrator who is a consultant gives "Company
    /// Administrator".
    /// </summary>
    public string AdministratorDescription
    {
        get
        {
            if (_user.IsCompanyAdministrator == false) return "";
            if (_user.IsConsultant) return "Company Administrator";
            return "Farm Owner (Administrator)";
        }
    }

    /// <summary>
    /// Labels the toggle with the opposite of the current state, using the same two record flags: a
    /// consultant who is not an administrator gets "Set as Company Administrator".
    /// </summary>
    public string SetAsAdministratorDescription
    {
        get
        {
            if (_user.IsCompanyAdministrator == false)
            {
                if (_user.IsConsultant == false) return "Set as Farm Owner (Administrator)";
                return "Set as Company Administrator";
            }
            if (_user.IsConsultant == false) return "Set as NOT Farm Owner (Administrator)";
            return "Set as NOT Company Administrator";
        }
    }
    public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ServerSync_ConsultantGroupManagement_GetConsultantGroup_User_V1 user)
    {
        // The record is stored first. Each setter that follows raises its own PropertyChanged, and
        // FirstName and LastName also refresh FullName.
        this._user = user;
        App = app;
        this.clientDeviceUser = clientDeviceUser;
        Active = user.Active;
        FirstName = user.FirstName;
        IsConsultant = user.IsConsultant;
        IsFarmer = user.IsFarmer;
        IsFertilizerOperator = user.IsFertilizerOperator;
        IsFieldOperator = user.IsFieldOperator;
        IsFieldScoutingOperator = user.IsFieldScoutingOperator;
        IsHarvester = user.IsHarvester;
        IsSeederOperator = user.IsSeederOperator;
        IsSoilTestOperator = user.IsSoilTestOperator;
        IsSprayOperator = user.IsSprayOperator;
        IsVariableRateOperator = user.IsVariableRateOperator;
        LastName = user.LastName;
        UserName = user.UserName;
        WholeFarmPermission = user.WholeFarmPermission;
        DeletionStatus = user.DeletionStatus;
    }

    private ICommand editUserCommand;

    public ICommand EditUserCommand
    {
        // Built once and cached on first read.
        get { return editUserCommand ?? (editUserCommand = new DelegateCommand(EditUserAction)); }
    }

    public ICommand ToggleSetAsAdministratorCommand
    {
        get
        {
            // A new command wrapping the async toggle is built on each read of the property.
            return new DelegateCommand(ToggleSetAsAdministrator);
        }
    }
    private async Task ToggleSetAsAdministrator()
    {
        // Users without a contact ID are skipped, since the request is keyed by it.
        if (_user.ContactId == Guid.Empty) return;
        // The request carries the target state, the negation of the record's flag.
        bool newIsCompanyAdministrator = !_user.IsCompanyAdministrator;
        var result = await AdminSetCompanyAdministratorRequest.AdminSetCompanyAdministrator(_serverConnection, _user.ContactId, newIsCompanyAdministrator);
        if (result.Success)
        {
            // The record changes only after the server reports success. Both labels are re-raised
            // because each is derived from this flag.
            _user.IsCompanyAdministrator = newIsCompanyAdministrator;
            RaisePropertyChanged("AdministratorDescription");
            RaisePropertyChanged("SetAsAdministratorDescription");
        }
    }
    private void EditUserAction()
    {
        // Without a tabbed view to open into, the command does nothing.
        if (TabbedView == null) return;
        // The navigator receives _userName together with the app and the device user stored by
        // SetApp.
        _adminUserManagementUserTabNavigator.DisplayAdminUserManagement_User(TabbedView, App, clientDeviceUser, _userName);
    }

    public int CompareTo(AdminConsultantGroupManagement_ConsultantGroup_User_ViewModel? other)
    {
        // Culture-sensitive comparison of user names, used to sort rows alphabetically.
        return UserName.CompareTo(other.UserName);
    }
}

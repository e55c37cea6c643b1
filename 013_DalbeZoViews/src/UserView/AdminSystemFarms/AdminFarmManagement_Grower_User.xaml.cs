/*
 * View model for one user row of a grower company. SetCompanyUser copies a server user record into
 * fields, raises change notifications and derives a role label. The administrator texts are built
 * from the stored record's IsCompanyAdministrator and IsConsultant flags. The toggle command sends
 * the flipped administrator flag to the server and updates the local record only on success.
 * Because the descriptions and the toggle dereference the stored record, SetCompanyUser must run
 * before they are read or used. CompareTo orders rows by first name, then last name.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminSystemFarms;

/// <summary>
///   Interaction logic for AdminFarmManagement_Grower_User.xaml
/// </summary>
public partial class AdminFarmManagement_Grower_User
{
    public AdminFarmManagement_Grower_User()
    {
        InitializeComponent();
    }
}

[CropRecordsPCL.SRDITransient]
public class AdminFarmManagement_Grower_User_ViewModel : ViewModelBase, IComparable<AdminFarmManagement_Grower_User_ViewModel>
{
    private MELLAREXServerConnection _serverConnection;
    private AdminUserManagement_Contact_TabNavigator _adminUserManagementContactTabNavigator;

    /// <summary>
    /// Set this in the SetCompanyUser() method.
    /// </summary>
    private Guid _userID;

    /// <summary>
    /// Kept after SetCompanyUser so the administrator flags can be read and changed in place after
    /// a toggle.
    /// </summary>
    private ServerSync_GetCompanyUsers_User_V1 _companyUser;

    private string _firstName;
    private string _lastName;
    private string _userName;
    private string _userRole;

    public AdminFarmManagement_Grower_User_ViewModel(MELLAREXServerConnection serverConnection, AdminUserManagement_Contact_TabNavigator adminUserManagementContactTabNavigator)
    {
        _serverConnection = serverConnection;
        _adminUserManagementContactTabNavigator = adminUserManagementContactTabNavigator;

        _userID = Guid.Empty;
        this.ContactID = Guid.Empty;

        _firstName = "";
        _lastName = "";
        _userName = "";
        _userRole = "";
    }

    public Guid ContactID { get; set; }

    public string FirstName
    {
        get
        {
            return _firstName;
        }

        set
        {
            _firstName = value;
            this.RaisePropertyChanged("FirstName");
            // FullName is built from both names, so it is re-announced whenever either one
            // changes.
            this.RaisePropertyChanged("FullName");
        }
    }

    public string LastName
    {
        get
        {
            return _lastName;
        }

        set
        {
            _lastName = value;
            this.RaisePropertyChanged("LastName");
            this.RaisePropertyChanged("FullName");
        }
    }

    public string FullName
    {
        get
        {
            // For example "Ann" and "Lee" give "Ann Lee"; two empty names give a single space.
            return this.FirstName + " " + this.LastName;
        }
    }

    public string UserName
    {
        get
        {
            return _userName;
        }

        set
        {
            _userName = value;
            this.RaisePropertyChanged("UserName");
        }
    }

    public string UserRole
    {
        get
        {
            return _userRole;
        }

        set
        {
            _userRole = value;
            this.RaisePropertyChanged("UserRole");
        }
    }

    public string AdministratorDescription
    {
        get
        {
            // Not an administrator gives "". An administrator who is a consultant gives "Company
            // Administrator", and any other administrator gives "Farm Owner (Administrator)".
            if (_companyUser.IsCompanyAdministrator == false)
                return "";
            if (_companyUser.IsConsultant == true)
                return "Company Administrator";
            return "Farm Owner (Administrator)";
        }
    }

    public string SetAsAdministratorDescription
    {
        get
        {
            // Describes the action that flips the current flag. For example, an administrator
            // consultant sees "Set as NOT Company Administrator".
            if (_companyUser.IsCompanyAdministrator == false)
            {
                if (_companyUser.IsConsultant == false)
                    return "Set as Farm Owner (Administrator)";
                return "Set as Company Administrator";
            }

            if (_companyUser.IsConsultant == false)
                return "Set as NOT Farm Owner (Administrator)";
            return "Set as NOT Company Administrator";
        }
    }

    public void SetCompanyUser(ServerSync_GetCompanyUsers_User_V1 companyUser)
    {
        _companyUser = companyUser;

        _userID = companyUser.UserID;
        this.ContactID = companyUser.ContactID;
        // The fields are set directly and the notifications are raised explicitly afterwards.
        _firstName = companyUser.FirstName;
        _lastName = companyUser.LastName;
        _userName = companyUser.UserName;
        this.RaisePropertyChanged("FirstName");
        this.RaisePropertyChanged("LastName");
        this.RaisePropertyChanged("FullName");
        this.RaisePropertyChanged("UserName");
        this.RaisePropertyChanged("AdministratorDescription");

        // Consultant wins over farmer, so a user with both flags shows "Consultant"; a user with
        // neither flag shows "Operator".
        if (companyUser.IsConsultant == true)
        {
            _userRole = "Consultant";
        }
        else if (companyUser.IsFarmer == true)
        {
            _userRole = "Farmer";
        }
        else
        {
            _userRole = "Operator";
        }

        this.RaisePropertyChanged("UserRole");
    }

    public ICommand ToggleSetAsAdministratorCommand
    {
        get
        {
            return new DelegateCommand(ToggleSetAsAdministrator);
        }
    }

    private async Task ToggleSetAsAdministrator()
    {
        // The new value is computed first, but the local record only changes after the server
        // reports success, so a failed call leaves the displayed text unchanged.
        bool newIsCompanyAdministrator = !_companyUser.IsCompanyAdministrator;
        // The request is keyed by the record's ContactID, not _userID.
        var result = await AdminSetCompanyAdministratorRequest.AdminSetCompanyAdministrator(_serverConnection, _companyUser.ContactID, newIsCompanyAdministrator);
        if (result.Success)
        {
            _companyUser.IsCompanyAdministrator = newIsCompanyAdministrator;

            this.RaisePropertyChanged("AdministratorDescription");
            this.RaisePropertyChanged("SetAsAdministratorDescription");
        }
    }

    public ICommand EditContactCommand
    {
        get
        {
            return new DelegateCommand(() => 
            {
                // With no tab host attached, the command does nothing.
                if (TabbedView == null)
                    return;

                // Passes both IDs set by SetCompanyUser; before that call both are Guid.Empty.
                _adminUserManagementContactTabNavigator.DisplayAdminUserManagement_Contact(TabbedView, this.ContactID, _userID);
            });
        }
    }

    /// <summary>
    /// Uses culture-sensitive string comparison. For example, "Ann Lee" and "Ann Bell" have equal
    /// first names, so the last names decide and Bell sorts first.
    /// </summary>
    public int CompareTo(AdminFarmManagement_Grower_User_ViewModel? other)
    {
        if (_firstName != other.FirstName)
            return _firstName.CompareTo(other.FirstName);

        return this.LastName.CompareTo(other.LastName);

    }
}

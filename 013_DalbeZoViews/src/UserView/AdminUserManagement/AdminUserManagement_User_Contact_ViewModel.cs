/*
 * Presents one contact attached to a user on the admin user screen. SetData copies names, company
 * details and IDs from a server contact record, and the view binds to the name and company
 * properties. Two commands open other admin tabs in the hosting TabbedView. One edits the
 * contact's company, choosing the consultant group or farm screen by CompanyType, and the other
 * edits the contact itself for this user. Both do nothing until TabbedView is set, and both rely
 * on SetData having filled the IDs.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    [CropRecordsPCL.SRDITransient]
    public class AdminUserManagement_User_Contact_ViewModel : ViewModelBase
    {
        #region "Constructors"

        private readonly AdminSystemGrower_TabNavigator _adminSystemGrowerTabNavigator;
        private readonly IClientDeviceUser _clientDeviceUser;
        private ServerSync_UserManagement_GetUserData_Contact_V1? _contactV1;
        private readonly AdminConsultantGroupManagement_ConsultantGroup_TabNavigator _adminConsultantGroupManagementConsultantGroupTabNavigator;
        private readonly AdminUserManagement_Contact_TabNavigator _adminUserManagementContactTabNavigator;

        /// <summary>
        /// Tells the hosting framework which WPF control renders this view model.
        /// </summary>
        public override Type WPFViewType()
        { return typeof(AdminUserManagement_User_Contact_View); }

        /// <summary>
        /// The navigators and the client device user arrive through dependency injection, and the
        /// app is stored in the base class's App property.
        /// </summary>
        public AdminUserManagement_User_Contact_ViewModel
        (
            CropRecordsApp app,
            IClientDeviceUser clientDeviceUser,
            AdminConsultantGroupManagement_ConsultantGroup_TabNavigator adminConsultantGroupManagementConsultantGroupTabNavigator,
            AdminUserManagement_Contact_TabNavigator adminUserManagementContactTabNavigator,
            AdminSystemGrower_TabNavigator adminSystemGrowerTabNavigator
        )
        {
            _adminSystemGrowerTabNavigator = adminSystemGrowerTabNavigator;
            _clientDeviceUser = clientDeviceUser;
            _adminConsultantGroupManagementConsultantGroupTabNavigator = adminConsultantGroupManagementConsultantGroupTabNavigator;
            _adminUserManagementContactTabNavigator = adminUserManagementContactTabNavigator;
            App = app;

        }
        #endregion

        /// <summary>
        /// Must run before either command is used. The company and contact IDs are written to
        /// fields directly, so only the name and company setters notify bindings. The user ID
        /// identifies the user who owns this contact and is passed on when editing the contact.
        /// </summary>
        public void SetData(ServerSync_UserManagement_GetUserData_Contact_V1 contactV1, Guid userID)
        {
            _contactV1 = contactV1;

            FirstName = contactV1.FirstName;
            LastName = contactV1.LastName;
            CompanyName = contactV1.CompanyName;
            _companyID = contactV1.CompanyID;
            _contactID = contactV1.ContactID;
            CompanyType = contactV1.CompanyType;
            _userId = userID;
        }

        private string _firstName = "";
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
                RaisePropertyChanged("FirstName");
            }
        }

        private string _lastName = "";
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                // SetProperty returns false when the value is unchanged, so FullName is
                // re-announced only on a real change.
                if (!SetProperty(ref _lastName, value))
                    return;

                RaisePropertyChanged("FullName");
            }
        }

        private string _companyName = "";
        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        private string _companyType = "";
        public string CompanyType
        {
            get
            {
                return _companyType;
            }
            set
            {
                _companyType = value;
                RaisePropertyChanged("CompanyType");
            }
        }

        private Guid _userId = Guid.Empty;
        public Guid UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
                RaisePropertyChanged("UserId");
            }
        }

        private Guid _companyID = Guid.Empty;
        private Guid _contactID = Guid.Empty;
        #region "Commands"
        /// <summary>
        /// Joins first and last name with one space, so "Ann" and "Lee" give "Ann Lee", and two
        /// empty parts give a single space.
        /// </summary>
        public string FullName
        {
            get
            {
                return _firstName + " " + _lastName;
            }
        }

        public System.Windows.Input.ICommand EditCompanyCommand
        {
            get
            {
                // Built fresh on each read. The lambda is async so that the consultant group
                // navigation can be awaited.
                return new DelegateCommand(async () =>
                {
                    if (TabbedView == null)
                        return;

                    // The match is exact and case-sensitive, and any CompanyType other than these
                    // two makes the command do nothing.
                    if (_companyType == "Consultant Group")
                        await _adminConsultantGroupManagementConsultantGroupTabNavigator.DisplayAdminConsultantGroupManagement_ConsultantGroup(TabbedView, _companyID);
                    else if (_companyType == "Farm")
                        _adminSystemGrowerTabNavigator.DisplayAdminSystemGrower(TabbedView, _companyID);
                });
            }
        }

        public System.Windows.Input.ICommand EditContactCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (TabbedView == null)
                        return;

                    // Opens the contact editor tab with this contact's ID and the owning user's
                    // ID, both taken from SetData.
                    _adminUserManagementContactTabNavigator.DisplayAdminUserManagement_Contact(TabbedView, _contactID, _userId);
                });
            }
        }
        #endregion
    }
}

/*
 * View model for one user row in a farm's user list. The parent resolves it from the service
 * container, sets TabbedView, and then calls SetFarmContact, which copies the server user record
 * into bindable properties and keeps the record itself. Edit passes that record and the farm to
 * the injected tab navigator to open the edit-user view. When a permission change arrives, Reload
 * updates both the properties and the kept record, so a later edit starts from the new flags.
 * CompareTo orders rows by contact name.
 */
using CropRecordsClientDB;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using DalbeZo.Views.MainWPF.TabbedView;
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using NLog;


namespace DalbeZo.Views.FarmView.FarmUsers
{
    [SRDITransient]
    public class FarmUsers_User_View_ViewModel : ViewModelBase, IComparable<FarmUsers_User_View_ViewModel>
    {
        private FarmUsersView_EditUser_TabNavigator _editUserTabNavigator;

        /// <summary>
        /// The navigator arrives by constructor injection. The string fields start empty rather
        /// than null, so bindings and CompareTo see "" before SetFarmContact runs.
        /// </summary>
        public FarmUsers_User_View_ViewModel(FarmUsersView_EditUser_TabNavigator farmUsersViewEditUserTabNavigator)
        {
            _editUserTabNavigator = farmUsersViewEditUserTabNavigator;
            _farmContactID = Guid.Empty;
            _contactName = "";
            _companyName = "";
            _email = "";
        }

        /// <summary>
        /// Guid.Empty until SetFarmContact runs. The parent matches incoming permission events to
        /// rows by this value.
        /// </summary>
        public override Guid ID
        {
            get { return _farmContactID; }
        }

        private Farm_Desktop _farm;
        private ClientDeviceUser _clientDeviceUser;
        private Guid _farmContactID;
        /// <summary>
        /// The server user record this row was built from. It is later updated in place by Reload
        /// and handed to the edit view.
        /// </summary>
        private ServerSync_GetUsersForFarm_User_V1 farmUser;

        private string _contactName;

        /// <summary>
        /// Like every property in this class, the setter stores the value and raises
        /// PropertyChanged under the literal property name on each set, even when the value is
        /// unchanged. If the string did not match the name, bindings would stop updating.
        /// </summary>
        public string ContactName
        {
            get
            {
                return _contactName;
            }
            set
            {
                _contactName = value;
                this.RaisePropertyChanged("ContactName");
            }
        }

        private string _companyName;

        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
                this.RaisePropertyChanged("CompanyName");
            }
        }

        private string _email;

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
                this.RaisePropertyChanged("Email");
            }
        }

        private bool _isFarmAdministrator;

        public bool IsFarmAdministrator
        {
            get
            {
                return _isFarmAdministrator;
            }
            set
            {
                _isFarmAdministrator = value;
                this.RaisePropertyChanged("IsFarmAdministrator");
            }
        }

        private bool _isConsultant;

        public bool IsConsultant
        {
            get
            {
                return _isConsultant;
            }
            set
            {
                _isConsultant = value;
                this.RaisePropertyChanged("IsConsultant");
            }
        }

        private bool _isFarmer;

        public bool IsFarmer
        {
            get
            {
                return _isFarmer;
            }
            set
            {
                _isFarmer = value;
                this.RaisePropertyChanged("IsFarmer");
            }
        }

        private bool _isSprayOperator;

        public bool IsSprayOperator
        {
            get
            {
                return _isSprayOperator;
            }
            set
            {
                _isSprayOperator = value;
                this.RaisePropertyChanged("IsSprayOperator");
            }
        }

        private bool _isHarvestOperator;

        public bool IsHarvestOperator
        {
            get
            {
                return _isHarvestOperator;
            }
            set
            {
                _isHarvestOperator = value;
                this.RaisePropertyChanged("IsHarvestOperator");
            }
        }

        private bool _isVariableRateOperator;

        public bool IsVariableRateOperator
        {
            get
            {
                return _isVariableRateOperator;
            }
            set
            {
                _isVariableRateOperator = value;
                this.RaisePropertyChanged("IsVariableRateOperator");
            }
        }

        private bool _isSeederOperator;

        public bool IsSeederOperator
        {
            get
            {
                return _isSeederOperator;
            }
            set
            {
                _isSeederOperator = value;
                this.RaisePropertyChanged("IsSeederOperator");
            }
        }

        private bool _isSoilTestOperator;

        public bool IsSoilTestOperator
        {
            get
            {
                return _isSoilTestOperator;
            }
            set
            {
                _isSoilTestOperator = value;
                this.RaisePropertyChanged("IsSoilTestOperator");
            }
        }

        private bool _isFieldOperator;

        public bool IsFieldOperator
        {
            get
            {
                return _isFieldOperator;
            }
            set
            {
                _isFieldOperator = value;
                this.RaisePropertyChanged("IsFieldOperator");
            }
        }

        private bool _isFertilizerOperator;

        public bool IsFertilizerOperator
        {
            get
            {
                return _isFertilizerOperator;
            }
            set
            {
                _isFertilizerOperator = value;
                this.RaisePropertyChanged("IsFertilizerOperator");
            }
        }

        private bool _isFieldScoutingOperator;

        public bool IsFieldScoutingOperator
        {
            get
            {
                return _isFieldScoutingOperator;
            }
            set
            {
                _isFieldScoutingOperator = value;
                this.RaisePropertyChanged("IsFieldScoutingOperator");
            }
        }

        private bool _accountDisabled;

        public bool AccountDisabled
        {
            get
            {
                return _accountDisabled;
            }
            set
            {
                _accountDisabled = value;
                this.RaisePropertyChanged("AccountDisabled");
            }
        }

        /// <summary>
        /// Must run before Reload or Edit, because both use the stored farmUser. The setters fire
        /// change notifications one after another, so bindings update as each field is copied.
        /// </summary>
        public void SetFarmContact(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, ServerSync_GetUsersForFarm_User_V1 farmUser)
        {
            base.App = app;
            _farm = farm;
            _farmContactID = farmUser.FarmContactID;
            _clientDeviceUser = clientDeviceUser;

            this.ContactName = farmUser.FullName;
            this.Email = farmUser.Email;
            this.CompanyName = farmUser.CompanyName;
            // The farm-administrator flag is taken from the user's company-administrator field.
            this.IsFarmAdministrator = farmUser.IsCompanyAdministrator;
            this.IsConsultant = farmUser.IsConsultant;
            this.IsFarmer = farmUser.IsFarmer;
            this.IsSprayOperator = farmUser.IsSprayOperator;
            this.IsHarvestOperator = farmUser.IsHarvestOperator;
            this.IsVariableRateOperator = farmUser.IsVariableRateOperator;
            this.IsSeederOperator = farmUser.IsSeederOperator;
            this.IsSoilTestOperator = farmUser.IsSoilTestOperator;
            this.IsFieldOperator = farmUser.IsFieldOperator;
            this.IsFertilizerOperator = farmUser.IsFertilizerOperator;
            this.IsFieldScoutingOperator = farmUser.IsFieldScoutingOperator;
            this.AccountDisabled = farmUser.AccountDisabled;
            // Keeps a reference to the record itself rather than a copy of its fields, so Reload's
            // changes also reach what Edit passes on.
            this.farmUser = farmUser;
        }


        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    
                });


            }
        }

        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                // A new command is built on each read. The async lambda has no await, so the
                // navigation runs synchronously when the command runs. TabbedView must already
                // have been set by the parent.
                return new CropRecordsWPF.DelegateCommand(async () =>
                 {
                     _editUserTabNavigator.DisplayFarmUsersEditUserView(TabbedView, _farm, farmUser);
                 });
            }
        }

        public int CompareTo(FarmUsers_User_View_ViewModel other)
        {
            // Uses culture-aware string comparison. For example, "anne" sorts before "Bob". A null
            // ContactName on either side throws.
            return this.ContactName.CompareTo(other.ContactName);
        }

        /// <summary>
        /// Copies the ten role flags only. IsFarmAdministrator and AccountDisabled keep their
        /// values.
        /// </summary>
        public void Reload(CropRecordsPCL.ServerConnection.SetFarmContactPermissionsRequestDTO requestV1)
        {
            IsConsultant = requestV1.IsConsultant;
            IsFarmer = requestV1.IsFarmer;
            IsSprayOperator = requestV1.IsSprayOperator;
            IsHarvestOperator = requestV1.IsHarvestOperator;
            IsVariableRateOperator = requestV1.IsVariableRateOperator;
            IsSeederOperator = requestV1.IsSeederOperator;
            IsSoilTestOperator = requestV1.IsSoilTestOperator;
            IsFieldOperator = requestV1.IsFieldOperator;
            IsFertilizerOperator = requestV1.IsFertilizerOperator;
            IsFieldScoutingOperator = requestV1.IsFieldScoutingOperator;

            // Updating the kept server record as well means reopening the editor shows the new
            // flags rather than the ones first loaded.
            farmUser.IsConsultant = requestV1.IsConsultant;
            farmUser.IsFarmer = requestV1.IsFarmer;
            farmUser.IsSprayOperator = requestV1.IsSprayOperator;
            farmUser.IsHarvestOperator = requestV1.IsHarvestOperator;
            farmUser.IsVariableRateOperator = requestV1.IsVariableRateOperator;
            farmUser.IsSeederOperator = requestV1.IsSeederOperator;
            farmUser.IsSoilTestOperator = requestV1.IsSoilTestOperator;
            farmUser.IsFieldOperator = requestV1.IsFieldOperator;
            farmUser.IsFertilizerOperator = requestV1.IsFertilizerOperator;
            farmUser.IsFieldScoutingOperator = requestV1.IsFieldScoutingOperator;
        }
    }
}

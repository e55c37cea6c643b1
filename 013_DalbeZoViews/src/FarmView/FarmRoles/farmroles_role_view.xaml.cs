/*
 * Provides one row of the farm roles list, either for a stored farm contact role or as a
 * placeholder for a standard role that has no record yet. Either SetFarmContactRole or SetEmptyRow
 * must be called before the row is used. The first copies the role's fields, falling back to the
 * contact's own email and cell; the second blanks the fields and marks the row as a placeholder.
 * Rows sort by a fixed rank of standard role names. EditAction opens the edit dialog for the row,
 * and the list view model calls ContactChanged so rows for an updated contact reload themselves.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FarmView.FarmRoles
{
    /// <summary>
    /// Interaction logic for FarmRoles_Role_View.xaml
    /// </summary>
    public partial class FarmRoles_Role_View : UserControl
    {
        public FarmRoles_Role_View()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class FarmRoles_Role_View_ViewModel : ViewModelBase, IComparable<FarmRoles_Role_View_ViewModel>
    {
        private Contact contact;
        private Farm_Desktop farm;
        private FarmContact farmcontact;
        private FarmContactRole farmContactRole;

        /// <summary>
        /// Stays Guid.Empty for placeholder rows; exposed through ID.
        /// </summary>
        private Guid FarmContactRoleID = Guid.Empty;

        private ClientDeviceUser _clientDeviceUser;

        private readonly IServiceProvider _serviceProvider;

        public override Guid ID { get => FarmContactRoleID; }

        private String contactName = "";
        public String ContactName
        {
            get
            {
                return contactName;
            }
            set
            {
                contactName = value;
                RaisePropertyChanged("ContactName");
            }
        }
    

        private String role = "";
        public String Role
        {
            get
            {
                return role;
            }
            set
            {
                role = value;
                RaisePropertyChanged("Role");
            }
        }

        private String email = "";
        public String Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                RaisePropertyChanged("Email");
            }
        }

        private String cellular = "";
        public String Cellular
        {
            get
            {
                return cellular;
            }
            set
            {
                cellular = value;
                RaisePropertyChanged("Cellular");
            }
        }

        public FarmRoles_Role_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }

        public void SetFarmContactRole(Farm_Desktop farm, FarmContactRole farmContactRole)
        {
            this.farm = farm;

            farmcontact = farmContactRole.FarmContact;
            contact = farmcontact.Contact;

            ContactName = contact.FullName;
            // Only an empty string triggers the fallback: when the role's email is "", the
            // contact's email is shown instead. Cellular below works the same way.
            Email = farmContactRole.Email != "" ? farmContactRole.Email : contact.Email;
            Cellular = farmContactRole.Cellular != "" ? farmContactRole.Cellular : contact.Cellular;
            Role = farmContactRole.Role;

            this.farmContactRole = farmContactRole;
            FarmContactRoleID = farmContactRole.FarmContactRoleID;

            // IsDefaultRow is set last so it does not announce IsNormalRow until the fields are
            // filled.
            IsDefaultRow = false;
        }

        /// <summary>
        /// Turns the row into a placeholder that carries only a role name. farmContactRole becomes
        /// null, so Refresh and DeleteAction have no stored role to act on.
        /// </summary>
        public void SetEmptyRow(Farm_Desktop farm, String role)
        {
            this.farm = farm;

            farmcontact = null;
            contact = null;

            ContactName = "";
            Email = "";
            Cellular = "";
            Role = role;
            farmContactRole = null;
            FarmContactRoleID = Guid.Empty;

            IsDefaultRow = true;
        }


        #region ASSIGNED COMMANDS

        private ICommand deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                    deleteCommand = new DelegateCommand(DeleteAction);
                return deleteCommand;
            }
        }
        private void DeleteAction()
        {
            // Asks for confirmation first. The row itself is not removed here; the list changes
            // only when a FarmContactRole notification reaches the list view model.
            if (MessageBox.Show("Are you sure you want to delete this role?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                farmContactRole.Delete();
            }
        }

        private ICommand editCommand;
        public ICommand EditCommand
        {
            get
            {
                if (editCommand == null)
                    editCommand = new DelegateCommand(EditAction);
                return editCommand;
            }
        }
        private void EditAction()
        {
            // The edit view model is resolved fresh from the container for each edit.
            FarmRoles_Role_Edit_View_ViewModel viewmodel = _serviceProvider.GetRequiredService<FarmRoles_Role_Edit_View_ViewModel>();

            // For a placeholder row farmContactRole is null, so the dialog opens in create mode
            // with this row's role name preset.
            viewmodel.SetFarmContactRole(farm, farmContactRole, Role);
            // Hiding the tab close button lets the dialog's CancelAction close the window.
            viewmodel.ShowTabCloseButton = false;
            App.DisplayWPFTabbedWindow(true, "Edit Farm Role", ResizeMode.NoResize, viewmodel, 600, 600);
        }

        #endregion ASSIGNED COMMANDS

        private bool isDefaultRow;
        public bool IsDefaultRow
        {
            get
            {
                return isDefaultRow;
            }
            set
            {
                isDefaultRow = value;
                RaisePropertyChanged("IsDefaultRow");
                // IsNormalRow is derived from isDefaultRow, so its change is raised here as well.
                RaisePropertyChanged("IsNormalRow");
            }
        }
        public bool IsNormalRow
        {
            get
            {
                return !isDefaultRow;
            }
        }

        public override void Refresh()
        {
            // Reloads the stored role and rebuilds every field from it, including the contact
            // lookup.
            farmContactRole.Reload();
            SetFarmContactRole(farm, farmContactRole);
        }

        public override void Dispose()
        {
            base.Dispose();
        }


        #region IComparable
        /// <summary>
        /// Ranked standard roles come before all others. For example, "Main Contact" against "Drill
        /// Operator 1" compares 1 with 4 and returns -1, and "Main Contact" against an unranked
        /// name returns -1 from the ranked-first branch.
        /// </summary>
        public int CompareTo(FarmRoles_Role_View_ViewModel other)
        {
            Dictionary<String, int> sortOrderByRole = new Dictionary<String, int>();
            sortOrderByRole.Add("Main Contact", 1);
            sortOrderByRole.Add("Sprayer Operator 1", 2);
            sortOrderByRole.Add("Sprayer Operator 2", 3);
            sortOrderByRole.Add("Drill Operator 1", 4);
            sortOrderByRole.Add("Drill Operator 2", 5);
            sortOrderByRole.Add("Drill Operator 3", 6);
            sortOrderByRole.Add("File Management", 7);

            if (sortOrderByRole.ContainsKey(Role) && sortOrderByRole.ContainsKey(other.Role))
            {
                int firstSortOrder = sortOrderByRole[Role];
                int secondSortOrder = sortOrderByRole[other.Role];
                return firstSortOrder.CompareTo(secondSortOrder);
            }
            else if (sortOrderByRole.ContainsKey(Role))
            {
                return -1;
            }
            else if (sortOrderByRole.ContainsKey(other.Role))
            {
                return 1;
            }
            else
            {
                // Neither role is ranked, so the names are compared as plain strings.
                return Role.CompareTo(other.Role);
            }
        }

        internal void ContactChanged(Guid contactID)
        {
            // Placeholder rows have a null contact and are skipped; only rows showing this contact
            // reload.
            if( contact != null && contact.ContactID == contactID)
            {
                Refresh();
            }
        }
        #endregion IComparable
    }
}

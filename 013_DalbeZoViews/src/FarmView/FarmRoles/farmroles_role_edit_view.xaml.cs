/*
 * Backs a dialog that either edits an existing farm contact role or creates a new one for a farm.
 * SetFarmContactRole must be called before the view is used. It stores the farm, the role (null
 * selects create mode) and a default role name, and UpdateFarmInfo then fills the contact list and
 * the bound fields. In edit mode the contact combo is disabled, and AcceptAction writes any
 * changed cell, email or role back to the stored role. In create mode, the contact picked through
 * ChooseFarmContactCommand becomes a new role record. While subscribed, contact update
 * notifications refresh the shown contact email and cell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FarmView.FarmRoles
{
    /// <summary>
    /// Interaction logic for FarmRoles_Role_Edit_View.xaml
    /// </summary>
    public partial class FarmRoles_Role_Edit_View : UserControl
    {
        public FarmRoles_Role_Edit_View()
        {
            InitializeComponent();
        }

    }

    [SRDITransient]
    public class FarmRoles_Role_Edit_View_ViewModel : ViewModelBase
    {
        private readonly ContactInfoView_TabNavigator _contactInfoViewTabNavigator;
        private readonly FarmUsersView_TabNavigator _farmUsersViewTabNavigator;

        /// <summary>
        /// Guid.Empty means no contact has been chosen or loaded yet. In create mode AcceptAction
        /// saves nothing while it stays empty.
        /// </summary>
        private Guid selectedFarmContactID = Guid.Empty;
        /// <summary>
        /// Role name put into Role when no existing role is passed in. An empty string leaves Role
        /// blank.
        /// </summary>
        private String defaultRole = "";
        /// <summary>
        /// Contact of the role being edited, or null. On_Contact_Event reacts only to updates of
        /// this contact.
        /// </summary>
        private Contact contact;

        /// <summary>
        /// Filled by GetFarmContacts with one entry per farm contact, holding the contact's full
        /// name and the FarmContact ID.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> FarmContacts { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        private ClientDeviceUser _clientDeviceUser;
        private IFarmRepository _farmRepository;

        public FarmRoles_Role_Edit_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IFarmRepository farmRepository, FarmUsersView_TabNavigator farmUsersViewTabNavigator, ContactInfoView_TabNavigator contactInfoViewTabNavigator)
        {
            _contactInfoViewTabNavigator = contactInfoViewTabNavigator;

            App = app;
            _clientDeviceUser = clientDeviceUser;
            _farmRepository = farmRepository;
            _farmUsersViewTabNavigator = farmUsersViewTabNavigator;

        }

        public override Type WPFViewType()
        {
            return typeof(FarmRoles_Role_Edit_View);
        }

        private String farmName = "";
        /// <summary>
        /// The setter writes through to the database. The farm is reloaded so the comparison uses
        /// stored values, and it is saved only when the name differs. It needs SetFarmContactRole
        /// to have set the farm first.
        /// </summary>
        public String FarmName
        {
            get
            {
                return farmName;
            }
            set
            {
                farmName = value;
                RaisePropertyChanged("FarmName");

                farm.Reload();
                if (farm.FarmName != farmName)
                {
                    farm.FarmName = farmName;
                    _farmRepository.Save(farm);
                }
            }
        }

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

                // Contact name and role together decide whether the add button is enabled, so both
                // setters refresh it.
                RefreshAddButtonState();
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

                RefreshAddButtonState();
            }
        }

        private String contactEmail = "";
        public String ContactEmail
        {
            get
            {
                return contactEmail;
            }
            set
            {
                contactEmail = value;
                RaisePropertyChanged("ContactEmail");
            }
        }

        private String contactCell = "";
        public String ContactCell
        {
            get
            {
                return contactCell;
            }
            set
            {
                contactCell = value;
                RaisePropertyChanged("ContactCell");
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

        private String cell = "";
        public String Cell
        {
            get
            {
                return cell;
            }
            set
            {
                cell = value;
                RaisePropertyChanged("Cell");
            }
        }

        private Boolean enableFarmContactCombo = true;
        public Boolean EnableFarmContactCombo
        {
            get
            {
                return enableFarmContactCombo;
            }
            set
            {
                enableFarmContactCombo = value;
                RaisePropertyChanged("EnableFarmContactCombo");
            }
        }


        private Farm_Desktop farm;
        private FarmContactRole farmContactRole;
        /// <summary>
        /// Entry point after this view model is resolved from the container. The contact field is
        /// cleared so a contact from an earlier call is not matched by On_Contact_Event.
        /// </summary>
        public void SetFarmContactRole( Farm_Desktop farm, FarmContactRole farmContactRole, String defaultRole )
        {
            this.contact = null;
            this.farm = farm;
            this.farmContactRole = farmContactRole;
            this.defaultRole = defaultRole;

            // UpdateFarmInfo replaces this right away through UpdateHeaderText.
            HeaderText = "Farm Role";

            UpdateFarmInfo();
        }

        private void UpdateFarmInfo()
        {
            // The backing field is set directly so the FarmName setter, which reloads and saves
            // the farm, does not run while loading.
            farmName = farm.FarmName;
            RaisePropertyChanged("FarmName");
            UpdateHeaderText(farmName);

            GetFarmContacts();

            if (farmContactRole != null)
            {
                selectedFarmContactID = farmContactRole.FarmContactID;
                FarmContact farmcontact = farmContactRole.FarmContact;
                // If the role's FarmContact is not in the database, the contact name, email and
                // cell are left as they were, and only the role's own fields below are shown.
                if (farmcontact.ExistsInDatabase)
                {
                    contact = farmcontact.Contact;

                    ContactEmail = contact.Email;
                    ContactCell = contact.Cellular;

                    // Set through the field. Role below then goes through its setter, so
                    // RefreshAddButtonState runs once with both values in place.
                    contactName = contact.FullName;
                    RaisePropertyChanged("ContactName");
                }
                // Cell and Email are the role's own values; ContactEmail and ContactCell above
                // hold the contact's values.
                Cell = farmContactRole.Cellular;
                Email = farmContactRole.Email;
                Role = farmContactRole.Role;
            }
            else
            {
                // Create mode: the role name is preset from the caller, and the contact shows as
                // "(none)" until one is picked.
                Role = defaultRole;
                contactName = "(none)";
                RaisePropertyChanged("ContactName");
            }
            // The contact of an existing role cannot be changed here; the combo is enabled only in
            // create mode.
            EnableFarmContactCombo = farmContactRole == null;
        }

        private void GetFarmContacts()
        {
            // The list is rebuilt from scratch on each call. The entries are sorted in a temporary
            // list first, so the bound list receives them already in order.
            ViewModelBase_Manager.ClearBindingList(FarmContacts);

            List<UnLinkedComboBoxTextAndIDViewModel> fcVMs = new List<UnLinkedComboBoxTextAndIDViewModel>();
            foreach (FarmContact farmcontact in Farm_Manager.FarmContacts(farm))
            {
                UnLinkedComboBoxTextAndIDViewModel fcVM = new UnLinkedComboBoxTextAndIDViewModel(farmcontact.Contact.FullName, farmcontact.FarmContactID);
                fcVMs.Add(fcVM);
            }

            fcVMs.Sort();
            foreach (UnLinkedComboBoxTextAndIDViewModel fcVM in fcVMs)
            {
                FarmContacts.Add(fcVM);
            }
        }

        private void UpdateHeaderText(String farmName)
        {
            HeaderText = "Edit Farm Role - " + farmName;
        }

        #region AREA
        #region ASSIGNED COMMANDS




        private RelayCommand<ViewModelBaseWPF> chooseFarmContactCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseFarmContactCommand
        {
            get
            {
                if (chooseFarmContactCommand == null)
                    chooseFarmContactCommand = new RelayCommand<ViewModelBaseWPF>(chooseFarmContactAction);
                return chooseFarmContactCommand;
            }
        }
        /// <summary>
        /// Ignores null and any item that is not a combo entry. ContactName goes through its setter
        /// so the add button state is refreshed. The contact is then loaded from the farm's
        /// database by the chosen FarmContact ID so its email and cell can be shown.
        /// </summary>
        private async Task chooseFarmContactAction(ViewModelBaseWPF farmcontactvm)
        {
            if (farmcontactvm != null && (farmcontactvm is UnLinkedComboBoxTextAndIDViewModel))
            {
                UnLinkedComboBoxTextAndIDViewModel fcVM = (UnLinkedComboBoxTextAndIDViewModel)farmcontactvm;
                ContactName = fcVM.Text;
                selectedFarmContactID = fcVM.ID;
                FarmContact farmcontact = new FarmContact(farm.DBInfo, selectedFarmContactID);
                // This local hides the field of the same name; the field checked by
                // On_Contact_Event keeps its earlier value.
                Contact contact = farmcontact.Contact;
                ContactEmail = contact.Email;
                ContactCell = contact.Cellular;
            }
        }


        private ICommand acceptCommand;
        public ICommand AcceptCommand
        {
            get
            {
                if (acceptCommand == null)
                    acceptCommand = new DelegateCommand(AcceptAction);
                return acceptCommand;
            }
        }
        private void AcceptAction()
        {
            if (farmContactRole != null)
            {
                Boolean shouldSave = false;

                // The role is reloaded first so each comparison is against stored values. Save
                // runs only when at least one of cell, email or role differs.
                farmContactRole.Reload();

                if (farmContactRole.Cellular != cell)
                {
                    farmContactRole.Cellular = cell;
                    shouldSave = true;
                }
                if (farmContactRole.Email != email)
                {
                    farmContactRole.Email = email;
                    shouldSave = true;
                }
                if (farmContactRole.Role != role)
                {
                    farmContactRole.Role = role;
                    shouldSave = true;
                }
                if (shouldSave)
                {
                    farmContactRole.Save();
                }

                // In edit mode the window closes whether or not anything was saved.
                CloseParentWindow();
            }
            else
            {
                // Create mode needs a chosen contact that still exists in the database; otherwise
                // nothing is saved and the window stays open.
                if (selectedFarmContactID != Guid.Empty)
                {
                    FarmContact farmContact = new FarmContact(farm.DBInfo, selectedFarmContactID);
                    if (farmContact.ExistsInDatabase)
                    {
                        FarmContactRole newFCR = new FarmContactRole(farm.DBInfo);
                        newFCR.FarmContactID = selectedFarmContactID;
                        // A new role starts with empty cell and email. The row view then shows the
                        // contact's own values in their place.
                        newFCR.Cellular = "";
                        newFCR.Email = "";
                        newFCR.Role = role;

                        newFCR.Save();
                        CloseParentWindow();
                    }
                }
            }
        }

        private bool addButtonEnabled = false;
        public bool AddButtonEnabled
        {
            get
            {
                return addButtonEnabled;
            }
            set
            {
                addButtonEnabled = value;
                RaisePropertyChanged("AddButtonEnabled");
            }
        }

        /// <summary>
        /// For example, role "Main Contact" with an empty contactName gives false. In create mode
        /// contactName starts as "(none)", which counts as non-empty.
        /// </summary>
        private void RefreshAddButtonState()
        {
            if (role != "" && contactName != "")
                AddButtonEnabled = true;
            else
                AddButtonEnabled = false;
        }




        private ICommand editContactCommand;
        public ICommand EditContactCommand
        {
            get
            {
                if (editContactCommand == null)
                    editContactCommand = new DelegateCommand(EditContactAction);
                return editContactCommand;
            }
        }
        private void EditContactAction()
        {

            // Uses the signed-in user's database and selectedFarmContactID, which is Guid.Empty
            // until a contact is chosen or loaded. The contact tab opens only if that contact
            // exists.
            FarmContact farmContact = new FarmContact(_clientDeviceUser.dbinfo, selectedFarmContactID);
            Contact contact = farmContact.Contact;
            if (contact.ExistsInDatabase)
            {
                _contactInfoViewTabNavigator.DisplayContactInfoView(TabbedView, contact);
            }
        }


        /// <summary>
        /// A new command object is made on every read of this property. It opens the farm's users
        /// view in the hosting TabbedView.
        /// </summary>
        public ICommand EditContactsCommand { get => new DelegateCommand(async () => {
            _farmUsersViewTabNavigator.DisplayFarmUsersView(TabbedView, this.farm);
        }); }


        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                    cancelCommand = new DelegateCommand(CancelAction);
                return cancelCommand;
            }
        }
        private void CancelAction()
        {
            // Closes only when the tab close button is hidden, as EditAction and AddRoleAction set
            // it when they open this view in its own window.
            if (!ShowTabCloseButton)
                CloseParentWindow();
        }

        #endregion ASSIGNED COMMANDS

        #region NOTIFICATION EVENTS

        #region SUBSCRIBE

        public override void SubscribeEvents()
        {
            // The SubscribedToEvents check keeps a repeated call from adding the handler twice.
            // WeakEventManager does not keep this view model alive through the event source.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Contact_EventArgs>.AddHandler(App.crNotificationSource, "Contact_Event", On_Contact_Event);
            }

            base.SubscribeEvents();
        }

        #endregion SUBSCRIBE

        #region UNSUBSCRIBE

        public override void UnsubscribeEvents()
        {
            // Removes the handler only if it was added, mirroring SubscribeEvents.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Contact_EventArgs>.RemoveHandler(App.crNotificationSource, "Contact_Event", On_Contact_Event);
            }

            base.UnsubscribeEvents();
        }

        #endregion UNSUBSCRIBE

        #region ON EVENT

        public void On_Contact_Event(object Source, Contact_EventArgs args)
        {
            // Reacts only to update events for the contact loaded in UpdateFarmInfo. The contact
            // is reloaded so its email and cell are shown again, while ContactName is left
            // unchanged.
            if (contact != null && contact.ContactID == args.ContactID && args.EventTypeVerb == CREventTypeVerb.Update)
            {
                contact.Reload();
                ContactEmail = contact.Email;
                ContactCell = contact.Cellular;
            }
        }

        #endregion ON EVENT

        #endregion NOTIFICATION EVENTS

        #endregion

        /// <summary>
        /// Adds nothing to the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }


    }
}

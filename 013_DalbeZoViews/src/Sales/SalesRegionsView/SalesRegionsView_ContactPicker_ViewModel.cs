/*
 * Backs a picker that lists all contacts of the device user's company and marks which belong to
 * one chosen sales region. LoadData builds one row view model per contact and gives each row the
 * parent's add and delete relay commands, so a row's button sends the row back to the parent,
 * which adds or removes the region link through the manager. Rows are not changed directly after
 * that; the region-contact notification runs RefreshFilters, which re-marks each row's Added flag.
 * SetApp must come before SetSalesRegion, because the flags are set on rows that LoadData creates.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace DalbeZo.Views.Sales.SalesRegionsView
{
    /// <summary>
    /// One picker row: the contact, its display name and whether it is already in the current
    /// region. It does no data work itself; its commands forward to the commands the parent sets.
    /// </summary>
    public class SalesRegions_View_ContactPicker_Row_ViewModel : ViewModelBase
    {
        private ClientDeviceUser clientDeviceUser;

        public Contact Contact;
        private bool added = false;
        public bool Added { get { return added; } set { added = value; OnPropertyChanged(nameof(Added)); } }
        private string contactName = "";
        public string ContactName { get { return contactName; } set { contactName = value; OnPropertyChanged(nameof(ContactName)); } }


        public SalesRegions_View_ContactPicker_Row_ViewModel()
        {

        }

        /// <summary>
        /// The name is copied once, so later changes to the contact's name show only after the row
        /// is set up again.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Contact contact)
        {
            App = app;
            this.clientDeviceUser = clientDeviceUser;

            Contact = contact;
            ContactName = contact.FullName;
        }

        public void SetAdded(bool added)
        {
            // Writes only on a change, so re-marking all rows raises notifications just for rows
            // whose state flips.
            if (Added != added)
            {
                Added = added;
            }
        }

        private System.Windows.Input.ICommand addCommand;
        public System.Windows.Input.ICommand AddCommand
        {
            get
            {
                return this.addCommand ?? (this.addCommand = new CropRecordsWPF.DelegateCommand(AddAction));
            }
        }

        private void AddAction()
        {
            // If the parent has not set the command, pressing the button does nothing.
            OnAddButtonPressedCommand?.Execute(this);
        }

        private RelayCommand<SalesRegions_View_ContactPicker_Row_ViewModel> onAddButtonPressedCommand;
        public RelayCommand<SalesRegions_View_ContactPicker_Row_ViewModel> OnAddButtonPressedCommand
        {
            get { return onAddButtonPressedCommand; }
            set { onAddButtonPressedCommand = value; }
        }



        private System.Windows.Input.ICommand deleteCommand;
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                return this.deleteCommand ?? (this.deleteCommand = new CropRecordsWPF.DelegateCommand(DeleteAction));
            }
        }

        private void DeleteAction()
        {
            OnDeleteButtonPressedCommand?.Execute(this);
        }

        private RelayCommand<SalesRegions_View_ContactPicker_Row_ViewModel> onDeleteButtonPressedCommand;
        public RelayCommand<SalesRegions_View_ContactPicker_Row_ViewModel> OnDeleteButtonPressedCommand
        {
            get { return onDeleteButtonPressedCommand; }
            set { onDeleteButtonPressedCommand = value; }
        }





        public override void Dispose()
        {





            base.Dispose();
        }



    }


    /// <summary>
    /// Parent picker view model; each SetSalesRegion call replaces the region it marks against,
    /// while the contact rows stay the same.
    /// </summary>
    public class SalesRegions_View_ContactPicker_ViewModel : ViewModelBase
    {
        CompanySalesRegion companySalesRegion;
        ClientDeviceUser clientDeviceUser;
        public BindingList<SalesRegions_View_ContactPicker_Row_ViewModel> Contacts { get; set; }

        public override Type WPFViewType()
        {
            return typeof(SalesRegions_View);
        }

        public SalesRegions_View_ContactPicker_ViewModel()
        {
            Contacts = new BindingList<SalesRegions_View_ContactPicker_Row_ViewModel>();
        }

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            App = app;
            this.clientDeviceUser = clientDeviceUser;

            LoadData();
        }

        public void SetSalesRegion(CompanySalesRegion companySalesRegion)
        {
            this.companySalesRegion = companySalesRegion;

            RefreshFilters();
        }

        public void LoadData()
        {
            // Clearing first makes a second LoadData rebuild the rows instead of adding
            // duplicates.
            ViewModelBase_Manager.ClearBindingList(Contacts);

            // Contacts come from the company of the device user's own contact, so clientDeviceUser
            // must be set before this runs.
            var clientCompany = clientDeviceUser.Contact.Company;

            var companyContacts = Company_Manager.Contacts(clientCompany);

            foreach (var contact in companyContacts)
            {
                var newViewModel = new SalesRegions_View_ContactPicker_Row_ViewModel();
                newViewModel.SetApp(App, clientDeviceUser, contact);
                // Every row shares the same two parent commands, created once by the lazy getters
                // below.
                newViewModel.OnAddButtonPressedCommand = ChildAddContactButtonPressedCommand;
                newViewModel.OnDeleteButtonPressedCommand = ChildDeleteContactButtonPressedCommand;
                Contacts.Add(newViewModel);
            }
        }

        private void RefreshFilters()
        {
            // Membership is matched by ContactID; if the region holds contacts A and C and the
            // picker lists A, B and C, rows A and C become Added and B is cleared.
            var currentFilters = CompanySalesRegion_Manager.CompanySalesRegionContacts(companySalesRegion);

            foreach (SalesRegions_View_ContactPicker_Row_ViewModel vm in Contacts)
            {
                Contact contact = vm.Contact;

                var added = currentFilters.Any(t => t.ContactID == contact.ContactID);
                vm.SetAdded(added);
            }
        }

        RelayCommand<SalesRegions_View_ContactPicker_Row_ViewModel> childAddContactButtonPressedCommand;
        public RelayCommand<SalesRegions_View_ContactPicker_Row_ViewModel> ChildAddContactButtonPressedCommand
        {
            get
            {
                return this.childAddContactButtonPressedCommand ?? (this.childAddContactButtonPressedCommand = new RelayCommand<SalesRegions_View_ContactPicker_Row_ViewModel>(ChildAddContactButtonPressedAction));
            }
        }

        private async Task ChildAddContactButtonPressedAction(SalesRegions_View_ContactPicker_Row_ViewModel childViewModel)
        {
            // Only the stored link changes here; the row's Added flag updates when the resulting
            // event reaches On_CompanySalesRegionContact_Event.
            CompanySalesRegion_Manager.AddContact(companySalesRegion, childViewModel.Contact);
        }

        RelayCommand<SalesRegions_View_ContactPicker_Row_ViewModel> childDeleteContactButtonPressedCommand;
        public RelayCommand<SalesRegions_View_ContactPicker_Row_ViewModel> ChildDeleteContactButtonPressedCommand
        {
            get
            {
                return this.childDeleteContactButtonPressedCommand ?? (this.childDeleteContactButtonPressedCommand = new RelayCommand<SalesRegions_View_ContactPicker_Row_ViewModel>(ChildDeleteContactButtonPressedAction));
            }
        }

        private async Task ChildDeleteContactButtonPressedAction(SalesRegions_View_ContactPicker_Row_ViewModel childViewModel)
        {
            CompanySalesRegion_Manager.DeleteContact(companySalesRegion, childViewModel.Contact);
        }






        public override void SubscribeEvents()
        {
            // The SubscribedToEvents guard keeps the handler from being registered twice; the weak
            // event manager holds the view model only weakly.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanySalesRegionContact_EventArgs>.AddHandler(App.crNotificationSource, "CompanySalesRegionContact_Event", On_CompanySalesRegionContact_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanySalesRegionContact_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanySalesRegionContact_Event", On_CompanySalesRegionContact_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_CompanySalesRegionContact_Event(object Source, CompanySalesRegionContact_EventArgs args)
        {
            // Events for other regions, or before any region is chosen, are ignored; a matching
            // event re-reads the region's contacts and updates every row's flag.
            if (companySalesRegion != null && args.CompanySalesRegionID == companySalesRegion.CompanySalesRegionID)
            {
                RefreshFilters();
            }
        }






        public override void Dispose()
        {
            // Rows are cleared before the base class runs its own disposal.
            ViewModelBase_Manager.ClearBindingList(Contacts);





            base.Dispose();
        }
    }
}

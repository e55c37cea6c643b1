/*
 * Two view models back a sales region row: one for the region and one for each contact linked to
 * it. The region view model copies the name from the stored record, saves edits straight back, and
 * builds a contact view model per link in GetContacts. It rebuilds that list whenever a
 * region-contact notification names its region, so links added or removed elsewhere, such as in
 * the contact picker, show up here. Deletes go to the stored records, and the lists change only
 * when the resulting notifications arrive.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace DalbeZo.Views.Sales.SalesRegionsView
{
    /// <summary>
    /// One contact linked to a region; shows the contact's full name and can remove the link.
    /// </summary>
    public class SalesRegions_View_Row_Contact_ViewModel : ViewModelBase
    {
        private CompanySalesRegionContact companySalesRegionContact = null;
        public CompanySalesRegionContact CompanySalesRegionContact => companySalesRegionContact;

        private System.Guid companySalesRegionContactID = Guid.Empty;
        public System.Guid CompanySalesRegionContactID => companySalesRegionContactID;
        public override Guid ID => companySalesRegionContactID;

        private string contactName;
        public string ContactName { get => contactName; set { contactName = value; OnPropertyChanged(nameof(ContactName)); } }

        public SalesRegions_View_Row_Contact_ViewModel()
        {
        }

        public void SetCompanySalesRegionContact( CompanySalesRegionContact companySalesRegionContact)
        {
            this.companySalesRegionContact = companySalesRegionContact;
            this.companySalesRegionContactID = this.companySalesRegionContact.CompanySalesRegionID;

            var contact = companySalesRegionContact.Contact;
            ContactName = contact.FullName;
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
            // Asks with a Yes/No box naming the contact; only Yes deletes the link record.
            if (MessageBox.Show(string.Format("Are you sure you want to remove {0} from this sales region?", contactName), "Confirm delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                companySalesRegionContact.Delete();
            }
        }


        /// <summary>
        /// Reloads the link from storage and re-applies it so the shown name follows the stored
        /// contact.
        /// </summary>
        public override void Refresh()
        {
            companySalesRegionContact.Reload();

            SetCompanySalesRegionContact(companySalesRegionContact);
        }


    }

    public class SalesRegions_View_Row_ViewModel : ViewModelBase
    {
        private CompanySalesRegion companySalesRegion = null;
        public CompanySalesRegion CompanySalesRegion => companySalesRegion;

        private System.Guid companySalesRegionID = Guid.Empty;
        public System.Guid CompanySalesRegionID => companySalesRegionID;
        public override Guid ID => companySalesRegionID;

        private string salesRegionName;
        public string SalesRegionName { get => salesRegionName; set { salesRegionName = value; OnPropertyChanged(nameof(SalesRegionName));
                // Edits are saved at once, but only when the name differs from the record, so
                // setting the same name again raises the notification without a save.
                if (companySalesRegion.SalesRegionName != salesRegionName)
                {
                    companySalesRegion.SalesRegionName = salesRegionName;
                    companySalesRegion.Save();
                }

        } }

        public BindingList<SalesRegions_View_Row_Contact_ViewModel> Contacts { get; set; }

        public SalesRegions_View_Row_ViewModel()
        {
            Contacts = new BindingList<SalesRegions_View_Row_Contact_ViewModel>();
        }

        public void SetCompanySalesRegion( CropRecordsApp app, CompanySalesRegion companySalesRegion)
        {
            App = app;
            this.companySalesRegion = companySalesRegion;
            this.companySalesRegionID = this.companySalesRegion.CompanySalesRegionID;
            // The backing field is set directly, not through the setter, so loading a region never
            // saves it; the notification is raised by hand below.
            this.salesRegionName = this.companySalesRegion.SalesRegionName;

            OnPropertyChanged(nameof(SalesRegionName));

            // Contact rows are rebuilt each time the region is set, including on Refresh.
            GetContacts();
        }

        private void GetContacts()
        {
            // Clearing first keeps repeated calls from duplicating rows; one view model is made
            // per stored link.
            ViewModelBase_Manager.ClearBindingList(Contacts);

            var salesRegioncontacts = CompanySalesRegion_Manager.CompanySalesRegionContacts(companySalesRegion);

            foreach(var salesRegionContact in salesRegioncontacts)
            {
                var vm = new SalesRegions_View_Row_Contact_ViewModel();
                vm.SetCompanySalesRegionContact(salesRegionContact);
                Contacts.Add(vm);
            }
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
            if (MessageBox.Show("Are you sure you want to delete this sales region?", "Confirm delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // Deletes the stored region only; the row leaves the parent's list when the
                // Destroy notification is handled there.
                companySalesRegion.Delete();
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
            // Hands this row to the parent's command, which in SalesRegions_View_ViewModel aims
            // the contact picker at this region and shows it; nothing happens if no command is
            // set.
            OnAddButtonPressedCommand?.Execute(this);
        }

        private RelayCommand<SalesRegions_View_Row_ViewModel> onAddButtonPressedCommand;
        public RelayCommand<SalesRegions_View_Row_ViewModel> OnAddButtonPressedCommand
        {
            get { return onAddButtonPressedCommand; }
            set { onAddButtonPressedCommand = value; }
        }


        public override void Refresh()
        {
            // Reloads before re-applying so name and contacts reflect the stored state; the name
            // goes through the backing field and is not saved back.
            companySalesRegion.Reload();

            SetCompanySalesRegion(App, companySalesRegion);
        }




        public override void SubscribeEvents()
        {
            // The guard keeps the weak handler from being added twice for the same view model.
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
            // Only events for this row's region trigger a rebuild; the whole contact list is
            // re-read rather than patched.
            if (args.CompanySalesRegionID == companySalesRegion.CompanySalesRegionID)
            {
                GetContacts();
            }
        }






        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Contacts);





            base.Dispose();
        }
    }
}

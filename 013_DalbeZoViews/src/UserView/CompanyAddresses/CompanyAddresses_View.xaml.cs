/*
 * Lists the addresses of one company and keeps that list in step with database change events.
 * SetApp records the company and builds one CompanyAddress_View_ViewModel per address.
 * AddAddressAction only writes new rows; the new row appears in the list when the matching
 * CompanyAddress Create event arrives. Create, update and destroy events for this company add,
 * refresh or remove rows by CompanyAddressID.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.CompanyAddresses
{
    public partial class CompanyAddresses_View : System.Windows.Controls.UserControl
    {
        public CompanyAddresses_View()
        {
            InitializeComponent();
        }
    }
    

    [SRDITransient]
    public class CompanyAddresses_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// _company is null until SetApp runs; the event handler checks for this so that events
        /// arriving earlier are ignored.
        /// </summary>
        ClientDeviceUser _clientDeviceUser;
        Company _company;

        string _companyName = "";
        public string CompanyName => _companyName;

        public BindingList<CompanyAddress_View_ViewModel> Addresses { get; set; }

        public override Type WPFViewType()
        {
            return typeof(CompanyAddresses_View);
        }

        public CompanyAddresses_View_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            _clientDeviceUser = clientDeviceUser;
            Addresses = new BindingList<CompanyAddress_View_ViewModel>();
        }

        /// <summary>
        /// Must be called before events are handled or commands are used, since AddAddressAction
        /// and the event handler both read _company.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company)
        {
            App = app;            
            _company = company;
            _companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");
            HeaderText = "Addresses - " + company.CompanyName;
            GetAddresses();
        }

        /// <summary>
        /// Clears the list and rebuilds it from the stored addresses, so calling this again does
        /// not create duplicate rows.
        /// </summary>
        private void GetAddresses()
        {
            ViewModelBase_Manager.ClearBindingList(Addresses);
            foreach (var a in Company_Manager.CompanyAddresses(_company))
            {
                CompanyAddress_View_ViewModel newCVM = new CompanyAddress_View_ViewModel();
                newCVM.SetCompanyAddress(App, _clientDeviceUser, a);
                Addresses.Add(newCVM);
            }
        }

        ICommand? addAddressCommand;

        public ICommand AddAddressCommand
        { 
            get 
            {
                return addAddressCommand ?? (addAddressCommand = new DelegateCommand(AddAddressAction));                
            }
        }

        public void AddAddressAction()
        {
            // Both rows share a newly generated AddressID. The CompanyAddress link row is saved
            // before the Address row itself.
            Address newAddress = new Address(_company.DBInfo) { AddressID = Guid.NewGuid() };
            CompanyAddress newCA = new CompanyAddress(_company.DBInfo) { CompanyID = _company.CompanyID, AddressID = newAddress.AddressID };
            newCA.Save();
            newAddress.Save();
        }

        public override void SubscribeEvents()
        {
            if (!this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanyAddress_EventArgs>.AddHandler(App.crNotificationSource, nameof(CREventSource.CompanyAddress_Event), On_CompanyAddress_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanyAddress_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CREventSource.CompanyAddress_Event), On_CompanyAddress_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Events for other companies are dropped, so a list only changes for its own company's
        /// addresses.
        /// </summary>
        public void On_CompanyAddress_Event(object Source, CompanyAddress_EventArgs args)
        {
            if (_company is null) return;
            if (_company.CompanyID != args.CompanyID) return;

            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // Loads the new link row by its ID and wraps it like the rows built in
                // GetAddresses.
                CompanyAddress newWO = new CompanyAddress(_company.DBInfo, args.CompanyAddressID);
                CompanyAddress_View_ViewModel newWOVM = new CompanyAddress_View_ViewModel();
                newWOVM.SetCompanyAddress(App, _clientDeviceUser, newWO);
                Addresses.Add(newWOVM);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                // Create, Update and Destroy each touch only rows whose ID matches CompanyAddressID;
                // other verbs are ignored.
                ViewModelBase_Manager.RefreshMatchingItems(Addresses, args.CompanyAddressID);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                ViewModelBase_Manager.RemoveMatchingItems(Addresses, args.CompanyAddressID);
            }
        }

        public override void Dispose()
        {
            // Clears the child rows before the base dispose runs.
            ViewModelBase_Manager.ClearBindingList(Addresses);
            base.Dispose();
        }
    }
}

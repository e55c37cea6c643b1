/*
 * Shows and edits one company address and writes each field change straight back to its database
 * rows. SetCompanyAddress loads the CompanyAddress and its Address, filling the backing fields
 * directly so that loading does not trigger saves. After that, each property setter reloads the
 * row and saves it only if the stored value differs, so edits made elsewhere are picked up first.
 * Commands delete the address or copy it to or from a VCard file. Address update events for the
 * same address re-run the load through Refresh.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.CompanyAddresses
{
    public partial class CompanyAddress_View : System.Windows.Controls.UserControl
    {
        public CompanyAddress_View()
        {
            InitializeComponent();
        }
    }
    

    public class CompanyAddress_View_ViewModel : ViewModelBase
    {
        Contact? contact;
        ClientDeviceUser? clientDeviceUser;

        /// <summary>
        /// Both rows are null until SetCompanyAddress runs; until then, setters change only the
        /// in-memory value and save nothing.
        /// </summary>
        CompanyAddress? companyAddress;
        Address? address;

        /// <summary>
        /// Stays Guid.Empty until a non-null CompanyAddress is loaded; it is exposed as ID so
        /// parent-list helpers can match this row against event IDs.
        /// </summary>
        Guid companyAddressID = Guid.Empty;
        public override Guid ID => companyAddressID;

        /// <summary>
        /// The address type is stored as the CompanyAddress row's Description, not on the Address
        /// row.
        /// </summary>
        string addressType = "";
        public string AddressType
        {
            get => addressType;
            set
            {
                addressType = value;
                RaisePropertyChanged(nameof(AddressType));
                // Reloading before the comparison picks up the stored value, so a save happens
                // only when the database really differs and repeated sets of the same text cost no
                // write.
                if (companyAddress is not null)
                {
                    companyAddress.Reload();
                    if (companyAddress.Description != addressType)
                    {
                        companyAddress.Description = addressType;
                        companyAddress.Save();
                    }
                }
            }
        }

        string attn = "";
        public string Attn
        {
            get => attn;
            set
            {
                attn = value;
                RaisePropertyChanged(nameof(Attn));
                if (address is not null)
                {                    
                    address.Reload();
                    if (address.Attn != attn)
                    {
                        address.Attn = attn;
                        address.Save();
                    }
                }
            }
        }

        string street = "";
        public string Street
        {
            get => street;
            set
            {
                street = value;
                RaisePropertyChanged(nameof(Street));
                if (address is not null)
                {                    
                    address.Reload();
                    if (address.Street != street)
                    {
                        address.Street = street;
                        address.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to "Canada". It keeps that value when the Address is not yet in the database,
        /// because SetCompanyAddress then leaves the field values untouched.
        /// </summary>
        string country = "Canada";
        public string Country
        {
            get => country;
            set
            {
                country = value;
                RaisePropertyChanged(nameof(Country));
                if (address is not null)
                {
                    address.Reload();
                    if (address.Country != country)
                    {
                        address.Country = country;
                        address.Save();
                    }
                }
            }
        }

        string city = "";
        public string City
        {
            get => city;
            set
            {
                city = value;
                RaisePropertyChanged(nameof(City));
                if (address is not null)
                {
                    address.Reload();
                    if (address.City != city)
                    {
                        address.City = city;
                        address.Save();
                    }
                }
            }
        }

        string state = "";
        public string State
        {
            get => state;
            set
            {
                state = value;
                RaisePropertyChanged(nameof(State));
                if (address is not null)
                {
                    address.Reload();
                    if (address.State != state)
                    {
                        address.State = state;
                        address.Save();
                    }
                }
            }
        }

        string postalCode = "";
        public string PostalCode
        {
            get => postalCode;
            set
            {
                postalCode = value;
                RaisePropertyChanged(nameof(PostalCode));
                if (address is not null)
                {
                    address.Reload();
                    if (address.PostalCode != postalCode)
                    {
                        address.PostalCode = postalCode;
                        address.Save();
                    }
                }
            }
        }

        public CompanyAddress_View_ViewModel()
        {
            
        }

        /// <summary>
        /// Can be called again through Refresh. It assigns the backing fields and raises
        /// notifications by hand, because going through the setters would Reload and possibly Save
        /// every field while loading.
        /// </summary>
        public void SetCompanyAddress(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropRecordsClientDB.CompanyAddress companyAddress)
        {
            this.App = app;
            this.contact = clientDeviceUser.Contact;
            this.clientDeviceUser = clientDeviceUser;
            this.companyAddress = companyAddress;

            if (companyAddress is not null)
            {
                companyAddressID = companyAddress.CompanyAddressID;
                addressType = companyAddress.Description;                
                RaisePropertyChanged(nameof(AddressType));
                
                // The address is kept even when it is not yet in the database, so later edits
                // through the setters will save it.
                address = companyAddress.Address;
                // For a new Address that is not yet stored, the fields keep their current values,
                // which are the defaults on a first load.
                if (address.ExistsInDatabase)
                {
                    street = address.Street;
                    country = address.Country;
                    city = address.City;
                    state = address.State;
                    postalCode = address.PostalCode;
                    attn = address.Attn;
                    RaisePropertyChanged(nameof(Street));
                    RaisePropertyChanged(nameof(Country));
                    RaisePropertyChanged(nameof(City));
                    RaisePropertyChanged(nameof(State));
                    RaisePropertyChanged(nameof(PostalCode));
                    RaisePropertyChanged(nameof(Attn));
                }
            }
        }

        ICommand? deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteAction));
            }
        }
        /// <summary>
        /// Only the CompanyAddress row is deleted here; this row is not removed from any list. The
        /// parent list removes rows when it receives a Destroy event with a matching
        /// CompanyAddressID.
        /// </summary>
        private void DeleteAction()
        {
            var res = MessageBox.Show("Are you sure you want to delete this address?", "Confirm Delete",  MessageBoxButton.YesNo);
            if (res == MessageBoxResult.Yes)
            {
                companyAddress.Delete();
            }
        }

        ICommand? exportVCFCommand;
        public ICommand ExportVCFCommand
        {
            get
            {
                return exportVCFCommand ?? (exportVCFCommand = new DelegateCommand(ExportVCFAction));
            }
        }
        /// <summary>
        /// Exports the values currently held in this view model, not a fresh read from the
        /// database. Attn becomes the card's full name and State becomes the province.
        /// </summary>
        private void ExportVCFAction()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "VCard (.vcf)|*.vcf;";
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    CRVCF theVCF = new CRVCF();
                    theVCF.Street = street;
                    theVCF.FullName = attn;
                    theVCF.Country = country;
                    theVCF.City = city;
                    theVCF.PostalCode = postalCode;
                    theVCF.Province = state;
                    theVCF.Export(saveFileDialog.FileName);
                }
                catch (Exception)
                {
                }
            }
        }

        ICommand? importVCFCommand;
        public ICommand ImportVCFCommand
        {
            get
            {
                return importVCFCommand ?? (importVCFCommand = new DelegateCommand(ImportVCFAction));
            }
        }
        /// <summary>
        /// Assigns through the public properties, so each field is reloaded and saved on its own as
        /// it is set, in the order shown.
        /// </summary>
        private void ImportVCFAction()
        {
            OpenFileDialog saveFileDialog = new OpenFileDialog();
            saveFileDialog.Filter = "VCard (.vcf)|*.vcf;";
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    CRVCF theVCF = new CRVCF();
                    theVCF.LoadFromFile(saveFileDialog.FileName);
                    Street = theVCF.Street;
                    Attn = theVCF.FullName;
                    Country = theVCF.Country;
                    City = theVCF.City;
                    PostalCode = theVCF.PostalCode;
                    State = theVCF.Province;
                }
                catch (Exception e)
                {
                    MessageBox.Show("The address could not be fully imported; some fields may already have been saved. " + e.Message, "Import VCard");
                }
            }
        }

        /// <summary>
        /// The SubscribedToEvents flag keeps the handler from being added twice. A weak event
        /// manager is used so that the app-wide notification source does not keep this row alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Address_EventArgs>.AddHandler(App.crNotificationSource, nameof(CREventSource.Address_Event), On_Address_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Address_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CREventSource.Address_Event), On_Address_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_Address_Event(object Source, Address_EventArgs args)
        {
            // Only updates of this row's own address reload it; add and delete of
            // addresses are handled by the parent list.
            if (companyAddress is not null && companyAddress.AddressID == args.AddressID && args.EventTypeVerb == CREventTypeVerb.Update)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Reloads from the same CompanyAddress object that was passed in, which brings the backing
        /// fields and the address type back in line with the stored rows.
        /// </summary>
        public override void Refresh()
        {
            SetCompanyAddress(App, clientDeviceUser, companyAddress);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}

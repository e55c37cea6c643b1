/*
 * Edits one contact's details on behalf of a client device user and saves each change straight to
 * the stored contact. The constructor only fixes the user and blank values. SetContact then
 * supplies the contact, works out read-only state and loads each field into its backing variable.
 * Each property setter notifies the view, reloads the contact and saves when the new value differs
 * from the stored one. VCard export reads the current values; import assigns through the setters,
 * so each imported field is saved as it is set.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.Login.ContactInfo
{
    [CropRecordsPCL.SRDITransient]
    public class ContactInfo_View_ViewModel : ViewModelBase
    {
        #region Private Variables
        /// <summary>
        /// User whose write access to the contact decides IsContactReadOnly.
        /// </summary>
        private ClientDeviceUser fmc;
        /// <summary>
        /// Null until SetContact runs. Every field setter, and export's Company lookup, goes
        /// through it, so SetContact must come first.
        /// </summary>
        private Contact _contact;

        #region Contact Info
        private string _firstName;
        private string _lastName;
        private string _email;
        private string _email2;
        private string _cellular;
        private string _homePhone;
        private string _businessPhone;
        private string _fax;
        private string _addressLine1;
        private string _addressLine2;
        private string _city;
        private string _province;
        private string _postalCode;

        #endregion
        private bool _addButtonEnabled;
        private bool _isContactReadOnly;
        #endregion
        #region Constructors
        /// <summary>
        /// Takes only the user; nothing can be saved until SetContact supplies a contact.
        /// </summary>
        public ContactInfo_View_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            fmc = clientDeviceUser;
            _firstName = "";
            _lastName = "";
            _email = "";
            _email2 = "";
            _cellular = "";
            _homePhone = "";
            _businessPhone = "";
            _fax = "";
            _addressLine1 = "";
            _addressLine2 = "";
            _city = "";
            _province = "";
            _postalCode = "";
            // Stays read-only until SetContact has checked the user's write access.
            _isContactReadOnly = true;
        }
        #endregion

        public override Type WPFViewType()
        {
            return typeof(ContactInfo_View);
        }
        #region Contact Info Properties

        /// <summary>
        /// Every field property below follows this pattern: store, notify, reload the contact, then
        /// save only if the reloaded value differs. Example: setting "Ann" over a stored "Ann"
        /// notifies but skips Save, while "Anne" writes and saves. The setters do not consult
        /// IsContactReadOnly.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set {
                _firstName = value;
                 RaisePropertyChanged("FirstName");
                _contact.Reload();
                if (_contact.FirstName == _firstName)
                    return;
                _contact.FirstName = _firstName;
                _contact.Save();
            }
        }
        public string LastName
        {
            get {
                return _lastName;
            }
            set {
                _lastName = value;
                RaisePropertyChanged("LastName");
                _contact.Reload();
                if (_contact.LastName == _lastName)
                return;
                _contact.LastName = _lastName;
                _contact.Save();
            }
        }
        /// <summary>
        /// Email and Email2 map to separate contact fields. Only Email is written to an exported
        /// card and read back on import, so Email2 never passes through a VCard.
        /// </summary>
        public string Email
        {
            get { return _email; }
            set {
            _email = value;
                RaisePropertyChanged("Email");
                _contact.Reload();
                if (_contact.Email == _email)
                return;
                _contact.Email = _email;
                _contact.Save();
            }
        }
        public string Email2
        {
            get { return _email2; }
            set {

            _email2 = value;
           RaisePropertyChanged("Email2");
                _contact.Reload();
                if (_contact.Email2 == _email2)
                return;
                _contact.Email2 = _email2;
                _contact.Save();
            }
        }
        public string Cellular
        {
            get { return _cellular; }
            set {

            _cellular = value;
             RaisePropertyChanged("Cellular");
                _contact.Reload();
                if (_contact.Cellular == _cellular)
                return;
                _contact.Cellular = _cellular;
                _contact.Save();
            }
        }
        public string HomePhone
        {
            get { return _homePhone; }
            set {

            _homePhone = value;
               RaisePropertyChanged("HomePhone");
                _contact.Reload();
                if (_contact.HomePhone == _homePhone)
                return;
                _contact.HomePhone = _homePhone;
                _contact.Save();
            }
        }
        /// <summary>
        /// Maps to the card's WorkPhone on both export and import.
        /// </summary>
        public string BusinessPhone
        {
            get { return _businessPhone; }
            set {

            _businessPhone = value;
             RaisePropertyChanged("BusinessPhone");
                _contact.Reload();
                if (_contact.BusinessPhone == _businessPhone)
                return;
                _contact.BusinessPhone = _businessPhone;
                _contact.Save();
            }
        }
        public string Fax
        {
            get { return _fax; }
            set {

            _fax = value;
             RaisePropertyChanged("Fax");
                _contact.Reload();
                if (_contact.Fax == _fax)
                return;
                _contact.Fax = _fax;
                _contact.Save();
            }
        }
        public string AddressLine1
        {
            get { return _addressLine1; }
            set {

            _addressLine1 = value;
            RaisePropertyChanged("AddressLine1");
                _contact.Reload();
                if (_contact.AddressLine1 == _addressLine1)
                return;
                _contact.AddressLine1 = _addressLine1;
                _contact.Save();
            }
        }
        public string AddressLine2
        {
            get {
                return _addressLine2;
            }
            set
            {
                _addressLine2 = value;
                RaisePropertyChanged("AddressLine2");
                _contact.Reload();
                if (_contact.AddressLine2 == _addressLine2)
                return;
                _contact.AddressLine2 = _addressLine2;
                _contact.Save();
            }
        }
        public string City
        {
            get { return _city; }
            set {

            _city = value;
            RaisePropertyChanged("City");
                _contact.Reload();
                if (_contact.City == _city)
                return;
                _contact.City = _city;
                _contact.Save();
            }
        }
        public string Province
        {
            get { return _province; }
            set {

            _province = value;
               RaisePropertyChanged("Province");
                _contact.Reload();
                if (_contact.Province == _province)
                return;
                _contact.Province = _province;
                _contact.Save();
            }
        }
        public string PostalCode
        {
            get { return _postalCode; }
            set {

            _postalCode = value;
             RaisePropertyChanged("PostalCode");
                _contact.Reload();
                if (_contact.PostalCode == _postalCode)
                return;
                _contact.PostalCode = _postalCode;
                _contact.Save();
            }
        }
        #endregion
        /// <summary>
        /// Call before any field is edited: it supplies the contact that every setter reloads and
        /// saves.
        /// </summary>
        public void SetContact(CropRecordsApp app, Contact contact)
        {
            App = app;
            _contact = contact;
            HeaderText = "Contact Info";
            UpdateContactInfo();
        }

        /// <summary>
        /// Writes the backing fields directly instead of going through the setters, so loading
        /// triggers no Reload or Save. The explicit notifications that follow refresh the bound
        /// view for all thirteen fields.
        /// </summary>
        private void UpdateContactInfo()
        {

            // Worked out from the contact and fmc on each load, so a newly set contact gets its
            // own access check.
            IsContactReadOnly = !Contact_Manager.UserHasWriteAccess(_contact, fmc);

            _firstName = _contact.FirstName;
            _lastName = _contact.LastName;
            _email = _contact.Email;
            _email2 = _contact.Email2;
            _cellular = _contact.Cellular;
            _homePhone = _contact.HomePhone;
            _businessPhone = _contact.BusinessPhone;
            _fax = _contact.Fax;
            _addressLine1 = _contact.AddressLine1;
            _addressLine2 = _contact.AddressLine2;
            _city = _contact.City;
            _province = _contact.Province;
            _postalCode = _contact.PostalCode;

            RaisePropertyChanged("FirstName");
            RaisePropertyChanged("LastName");
            RaisePropertyChanged("Email");
            RaisePropertyChanged("Email2");
            RaisePropertyChanged("Cellular");
            RaisePropertyChanged("HomePhone");
            RaisePropertyChanged("BusinessPhone");
            RaisePropertyChanged("Fax");
            RaisePropertyChanged("AddressLine1");
            RaisePropertyChanged("AddressLine2");
            RaisePropertyChanged("City");
            RaisePropertyChanged("Province");
            RaisePropertyChanged("PostalCode");
        }

        public ICommand AcceptCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                });
            }
        }
        public bool AddButtonEnabled
        {
            get
            {
                return _addButtonEnabled;
            }
            set
            {
                _addButtonEnabled = value;
                RaisePropertyChanged("AddButtonEnabled");
            }
        }
        public bool IsContactReadOnly
        {
            get
            {
                return _isContactReadOnly;
            }
            set
            {
                // Within this class it is set by UpdateContactInfo. Raising the change lets the
                // bound view switch editing on or off.
                _isContactReadOnly = value;
                RaisePropertyChanged("IsContactReadOnly");
            }
        }
        /// <summary>
        /// Closes through the base class's CloseParentWindow without touching the contact. Edits
        /// made earlier were already saved as they happened.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    CloseParentWindow();
                });
            }
        }

        public ICommand ExportVCFCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Cancelling the dialog exports nothing; the filter offers only .vcf files.
                    var openFileDialog = new Microsoft.Win32.SaveFileDialog();
                    openFileDialog.Filter = "VCard (.vcf)|*.vcf;";
                    if (openFileDialog.ShowDialog() == true)
                    {
                        try
                        {
                            CRVCF vcf = new CRVCF();
                            // Example: FirstName "Ann" and LastName "Lee" give FullName "Ann Lee".
                            vcf.FullName = FirstName + " " + LastName;
                            vcf.Cellular = _cellular;
                            vcf.HomePhone = _homePhone;
                            vcf.WorkPhone = _businessPhone;
                            vcf.Fax = _fax;
                            vcf.PostalCode = _postalCode;
                            vcf.Province = _province;
                            vcf.Email = _email;
                            vcf.Street = AddressLine1;
                            // A non-empty second line goes after a newline in Street, which is the
                            // form the import splits back apart.
                            if (_addressLine2 != "")
                            {
                                vcf.Street += Environment.NewLine;
                                vcf.Street += AddressLine2;
                            }
                            vcf.City = _city;
                            var company = _contact.Company;
                            // The company name is written only when the contact's company exists
                            // in the database.
                            if (company.ExistsInDatabase)
                            {
                                vcf.Company = company.CompanyName;
                            }
                            vcf.Export(openFileDialog.FileName);
                        }
                        catch (Exception e)
                        {

                        }
                    }
                });
            }
        }
        public ICommand ImportVCFCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Cancelling leaves every field untouched; only a chosen file is loaded and
                    // applied.
                    var openFileDialog = new Microsoft.Win32.OpenFileDialog();
                    openFileDialog.Filter = "VCard (.vcf)|*.vcf;";
                    if (openFileDialog.ShowDialog() == true)
                    {
                        try
                        {
                            CRVCF vcf = new CRVCF();
                            vcf.LoadFromFile(openFileDialog.FileName);

                            // Removing \n and splitting on \r turns "12 Main St\r\nUnit 4" into
                            // ["12 Main St", "Unit 4"]. A bare \n separator merges the two lines
                            // instead, and any lines past the second are ignored.
                            string[] streetArr = vcf.Street.Replace("\n", "").Split('\r');

                            if (streetArr.Length > 0)
                                AddressLine1 = streetArr[0];
                            // With a single street line, AddressLine2 keeps its earlier value
                            // instead of being cleared.
                            if (streetArr.Length > 1)
                                AddressLine2 = streetArr[1];
                            // A card whose values all match the stored contact causes no Save at
                            // all, since every setter finds its value unchanged.
                            City = vcf.City;
                            PostalCode = vcf.PostalCode;
                            Province = vcf.Province;
                            FirstName = vcf.GetFirstName();
                            LastName = vcf.GetLastName();
                            Cellular = vcf.Cellular;
                            HomePhone = vcf.HomePhone;
                            BusinessPhone = vcf.WorkPhone;
                            Fax = vcf.Fax;
                            Email = vcf.Email;
                        }
                        catch (Exception e)
                        {
                            System.Windows.MessageBox.Show("The contact could not be fully imported; some fields may already have been saved. " + e.Message, "Import VCard");
                        }
                    }
                });
            }
        }


    }
}

/*
 * Cell control and view model for one contact assigned through a company farm responsibility. The
 * view model keeps both records and shows the contact's full name, and its ID is the
 * responsibility's ID. CreateFromID loads the responsibility by ID, then the farm contact it
 * points to, and passes both to SetFarmContact. Refresh also calls SetFarmContact after reloading
 * the responsibility.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CropRecordsWPF;
using DalbeZo.Views.Main;
using CropRecordsClientDB;

namespace DalbeZo.Views.Logistics
{
    /// <summary>
    /// Interaction logic for CompanyFarmResponsibilitiesView_Row_Cell.xaml
    /// </summary>
    public partial class CompanyFarmResponsibilitiesView_Row_Cell : UserControl
    {
        public CompanyFarmResponsibilitiesView_Row_Cell()
        {
            InitializeComponent();
        }
    }

    public class CompanyFarmResponsibilitiesView_Row_Cell_FarmContact_ViewModel : ViewModelBase
    {
        private Contact _contact;
        private CompanyFarmResponsibility _companyFarmResponsibility;
        private FarmContact _farmContact;
        private string _contactName;

        public override Guid ID
        {
            get { return companyFarmResponsibilityID; }
        }

        public void  SetFarmContact(CompanyFarmResponsibility companyFarmResponsibility, FarmContact farmContact)
        {
            _contact = farmContact.Contact;
            _contactName = _contact.FullName;

            FarmContactID = farmContact.FarmContactID;

            _companyFarmResponsibility = companyFarmResponsibility;
            _farmContact = farmContact;

            companyFarmResponsibilityID = companyFarmResponsibility.CompanyFarmResponsibilityID;


            RaisePropertyChanged("ContactName");
        }

        public string ContactName
        {
            get => _contactName;
            set
            {
                _contactName = value;
                RaisePropertyChanged("ContactName");
            }
        }

        public override void Refresh()
        {
            // Only the responsibility is reloaded; the stored farm contact is reused, so the name
            // is read again from the same object.
            _companyFarmResponsibility?.Reload();
            SetFarmContact(_companyFarmResponsibility, _farmContact);
        }

        public override void CreateFromID(DBInfo dbinfo, Guid ID)
        {
            CompanyFarmResponsibility companyFarmResponsibility = new(dbinfo, ID);
            // The responsibility has to load first because its FarmContactID picks which farm
            // contact to load.
            FarmContact farmContact = new(dbinfo, companyFarmResponsibility.FarmContactID);
            SetFarmContact(companyFarmResponsibility, farmContact);
        }

        public Guid FarmContactID = Guid.Empty;
        public Guid companyFarmResponsibilityID = Guid.Empty;
    }
}

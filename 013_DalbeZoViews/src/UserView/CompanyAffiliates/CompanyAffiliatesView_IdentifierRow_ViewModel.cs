/*
 * Backs one identifier row. It stores a company identifier string and a reference to the owning
 * CompanyAffiliatesView_ViewModel. One command copies the identifier to the clipboard and another
 * asks the parent to delete it. CompanyAffiliatesLoadIdentifer supplies both values and must run
 * before either command executes.
 */
namespace DalbeZo.Views.UserView.CompanyAffiliates
{
    using System.Windows.Input;
    using CropRecordsPCL;
    using CropRecordsPCL.ServerConnection;
    using CropRecordsWPF;




    /// <summary>
    /// ViewModel - CompanyAffiliatesView_IdentifierRow_ViewModel
    /// </summary>
    public class CompanyAffiliatesView_IdentifierRow_ViewModel : ViewModelBase
    {

        public CompanyAffiliatesView_IdentifierRow_ViewModel() { }

        private CompanyAffiliatesView_ViewModel parentViewModel;

        private string companyIdentifier ;
        public string CompanyIdentifier
        {
            get { return companyIdentifier; }
            set
            {
                companyIdentifier = value;
            }
        }

        public void CompanyAffiliatesLoadIdentifer(string companyAffiliateID ,CompanyAffiliatesView_ViewModel parentViewModel)
        {
            this.parentViewModel= parentViewModel;
            this.companyIdentifier = companyAffiliateID;
        }

        public ICommand copyIdentifierCommand;
        public ICommand CopyIdentifierCommand
        {

            get
            {

                // Created on first read and reused on every later read.
                return copyIdentifierCommand ?? (copyIdentifierCommand = new DelegateCommand(CopyCompanyIdentifier));
            }
        }

        private void CopyCompanyIdentifier()
        {
            // WPF's Clipboard.SetText rejects a null string with ArgumentNullException, so the
            // identifier must be loaded first.
            System.Windows.Clipboard.SetText(companyIdentifier);

        }


        public ICommand deleteIdentifierCommand;
        public ICommand DeleteIdentifierCommand
        {

            get
            {

                return deleteIdentifierCommand ?? (deleteIdentifierCommand = new DelegateCommand(DeleteCompanyIdentifier));
            }
        }

        private void DeleteCompanyIdentifier()
        {
           // Dereferences both the parent and the identifier, so a row that was never loaded
           // throws NullReferenceException here.
           parentViewModel.DeleteCompanyIdentifier(companyIdentifier.ToString());

        }


    }
}

/*
 * Backs one affiliate row. It holds an affiliate's name and ID for binding and exposes a delete
 * command that hands both values back to the owning CompanyAffiliatesView_ViewModel.
 * CompanyAffiliatesLoadAffiliate must run before the command fires, because it supplies the parent
 * that the command calls into.
 */
namespace DalbeZo.Views.UserView.CompanyAffiliates
{
    using CropRecordsPCL;
    using CropRecordsPCL.ServerConnection;

    using System;
    using System.Windows.Input;

    using CropRecordsClientDB;

    using CropRecordsWPF;

    /// <summary>
    /// ViewModel - CompanyAffiliatesView_AffiliateRow_ViewModel
    /// </summary>
    public class CompanyAffiliatesView_AffiliateRow_ViewModel : ViewModelBase
    {

        #region Construction and application initialization

        CompanyAffiliatesView_ViewModel _parentViewModel;
        private string _companyName;
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; RaisePropertyChanged("CompanyName");}
        }

        Guid _companyId;
        public Guid CompanyID
        {
            get { return _companyId; }
            set { _companyId = value; RaisePropertyChanged("CompanyID");}
        }

        /// <summary>
        /// Writes the backing fields directly, so no PropertyChanged is raised for CompanyName or
        /// CompanyID by this call.
        /// </summary>
        public void CompanyAffiliatesLoadAffiliate(string companyAffiliateName, Guid companyAffiliateID, CompanyAffiliatesView_ViewModel parentViewModel)
        {
            _parentViewModel = parentViewModel;
            _companyName = companyAffiliateName;
            _companyId = companyAffiliateID;
        }
        #endregion

        public ICommand DeleteAffiliateCommand
        {
            get
            {
                // A new command is built on each read, and it reads the fields only when executed.
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    _parentViewModel.DeleteCompanyAffiliate(_companyName, _companyId);
                });
            }
        }
    }
}

/*
 * Shares the farm with one chosen company at a chosen permission level through the parent view
 * model. SetData stores the parent and fills CompaniesToShareWith from the given list, sorted in
 * place. Picking a company or a level recomputes ContinueButtonEnabled. Continue passes the
 * company's ID and the level string to ShareWithCompany and closes the window.
 */
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    public class FarmSharing_ShareFarm_ViewModel : ViewModelBase
    {

        private FarmSharing_ViewModel _ParentViewModel;
        private ServerSync_GetCompanyFarmPermissions_Company_V1 _CompanyToShareWith;
        /// <summary>
        /// Defaults to "Consultant", so only a company choice is needed before sharing.
        /// </summary>
        private string _PermissionType = "Consultant";
        /// <summary>
        /// Starts false even though a level is preset, and is recomputed only when
        /// CompanyToShareWith or PermissionType is assigned.
        /// </summary>
        private bool _ContinueButtonEnabled;

        public List<string> PermissionLevels
        {
            get
            {
                // A new list is returned on each read. Its strings are what reaches
                // ShareWithCompany.
                return new List<string>
                {
                    "Consultant",
                    "Farmer",
                    "Operator"
                };
            }
        }

        public BindingList<ServerSync_GetCompanyFarmPermissions_Company_V1> CompaniesToShareWith { get; set; }

        public ServerSync_GetCompanyFarmPermissions_Company_V1 CompanyToShareWith
        {
            get
            {
                return _CompanyToShareWith;
            }
            set
            {
                _CompanyToShareWith = value;
                SetContinueButtonEnabledDisabled();
            }
        }

        public FarmSharing_ShareFarm_ViewModel()
            : base()
        {
            CompaniesToShareWith = new BindingList<ServerSync_GetCompanyFarmPermissions_Company_V1>();
        }

        
        public void SetData(List<ServerSync_GetCompanyFarmPermissions_Company_V1> AffiliatedCompanies,
            FarmSharing_ViewModel parentViewModel)
        {
            _ParentViewModel = parentViewModel;


            // Cleared so that calling SetData again does not duplicate companies.
            CompaniesToShareWith.Clear();
            foreach (ServerSync_GetCompanyFarmPermissions_Company_V1 company in AffiliatedCompanies)
            {
                CompaniesToShareWith.Add(company);
            }


            BindingListHelper.Sort(CompaniesToShareWith);
        }

        public string PermissionType
        {
            get
            {
                return _PermissionType;
            }
            set
            {
                _PermissionType = value;
                SetContinueButtonEnabledDisabled();
            }
        }

        private void SetContinueButtonEnabledDisabled()
        {
            // Both a company and a level are needed. A null PermissionType is not equal to "", so
            // it counts as set.
            bool buttonEnabled = _CompanyToShareWith != null && PermissionType != "";

            if (ContinueButtonEnabled != buttonEnabled)
            {
                ContinueButtonEnabled = buttonEnabled;
            }
        }

        public bool ContinueButtonEnabled
        {
            get
            {
                return _ContinueButtonEnabled;
            }
            set
            {
                _ContinueButtonEnabled = value;
                RaisePropertyChanged("ContinueButtonEnabled");
            }
        }

        private System.Windows.Input.ICommand continueCommand;
        public System.Windows.Input.ICommand ContinueCommand
        {
            get
            {
                return continueCommand ?? (continueCommand = new CropRecordsWPF.DelegateCommand(ContinueButtonPressed));
            }
        }

        private void ContinueButtonPressed()
        {
            // This relies on the button having been enabled, which requires a non-null company.
            _ParentViewModel.ShareWithCompany(_CompanyToShareWith.CompanyID, _PermissionType);

            CloseParentWindow();
        }

        private System.Windows.Input.ICommand cancelCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new CropRecordsWPF.DelegateCommand(CancelButtonPressed));
            }
        }

        private void CancelButtonPressed()
        {
            CloseParentWindow();
        }
    }
}

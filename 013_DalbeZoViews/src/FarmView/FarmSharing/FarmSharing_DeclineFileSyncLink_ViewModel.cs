/*
 * Lets the user pick one company that has pending link requests on the selected field folders,
 * then has the parent view model delete those requested links. SetData stores the parent and fills
 * CompaniesToLinkTo from the parent's GKFieldFolders. Continue goes back over the same folders,
 * collects the FileSyncTopicLinkIDs of that company's links, and passes them to
 * DeleteFarmFieldFileSyncLinks. SetData must run before Continue, and a company must be selected,
 * because Continue reads both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    public class FarmSharing_DeclineFileSyncLink_ViewModel : ViewModelBase
    {

        /// <summary>
        /// Set by SetData. It supplies the field folders and receives the delete call.
        /// </summary>
        private FarmSharing_ViewModel _ParentViewModel;
        private CompanyToLinkTo _CompanyToLinkTo;

        /// <summary>
        /// Stays false until CompanyToLinkTo is first assigned.
        /// </summary>
        private bool _ContinueButtonEnabled;


        public BindingList<CompanyToLinkTo> CompaniesToLinkTo { get; set; }

        public CompanyToLinkTo CompanyToLinkTo
        {
            get
            {
                return _CompanyToLinkTo;
            }
            set
            {
                _CompanyToLinkTo = value;
                SetContinueButtonEnabledDisabled();
            }
        }

        public FarmSharing_DeclineFileSyncLink_ViewModel()
            : base()
        {
            CompaniesToLinkTo = new BindingList<CompanyToLinkTo>();
        }


        public void SetData(FarmSharing_ViewModel parentViewModel)
        {
            _ParentViewModel = parentViewModel;

            // Clearing first keeps repeated SetData calls from piling up duplicate entries.
            CompaniesToLinkTo.Clear();
            foreach (var field in parentViewModel.GKFieldFolders)
            {
                if (field.RowSelected)
                {
                    foreach (var link in field.GKField.Links)
                    {
                        // Only links whose ThisCompanyStatus is "Requested" count. The Any check
                        // keeps one entry per OtherCompanyID, so two selected fields that both
                        // carry a requested link from company A still list A once.
                        if (link.ThisCompanyStatus == "Requested" && CompaniesToLinkTo.Any(t => t.CompanyID == link.OtherCompanyID) == false)
                        {
                            CompaniesToLinkTo.Add(new CompanyToLinkTo(link.OtherCompanyID, link.OtherCompanyName));
                        }
                    }
                }
            }
        }

        private void SetContinueButtonEnabledDisabled()
        {
            // The selected value is never inspected, so any assignment enables Continue.
            bool buttonEnabled = true;

            // PropertyChanged is raised only when the value actually flips.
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
                // The command is created on first read and then reused.
                return continueCommand ?? (continueCommand = new CropRecordsWPF.DelegateCommand(ContinueButtonPressed));
            }
        }

        private void ContinueButtonPressed()
        {
            List<Guid> fileSyncTopicLinkIDs = new List<Guid>();

            // With an empty CompanyID nothing is deleted, but the window still closes below.
            if (this.CompanyToLinkTo.CompanyID != Guid.Empty)
            {
                foreach (FarmSharing_GKFieldFolder_ViewModel field in _ParentViewModel.GKFieldFolders)
                {
                    if (field.RowSelected)
                    {
                        foreach (var link in field.GKField.Links)
                        {
                            // Uses the same "Requested" filter as SetData, narrowed to the chosen
                            // company. IDs are de-duplicated, so a topic link seen on two fields
                            // is sent once.
                            if (link.OtherCompanyID == this.CompanyToLinkTo.CompanyID && link.ThisCompanyStatus == "Requested" && fileSyncTopicLinkIDs.Any(t => t == link.FileSyncTopicLinkID) == false)
                            {
                                fileSyncTopicLinkIDs.Add(link.FileSyncTopicLinkID);
                            }
                        }
                    }
                }

                // The list can be empty if the selection changed since SetData ran.
                _ParentViewModel.DeleteFarmFieldFileSyncLinks(fileSyncTopicLinkIDs);

            }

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

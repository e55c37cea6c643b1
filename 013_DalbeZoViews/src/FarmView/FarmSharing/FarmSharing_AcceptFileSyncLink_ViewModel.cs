/*
 * Backs a dialog that accepts pending file-sync link requests from other companies. SetData must
 * run first: it keeps the parent view model and lists each distinct other company that has a
 * Requested link on any selected field folder. Picking a company enables Continue. Continue
 * collects the distinct FileSyncTopicLinkIDs of that company's Requested links across the same
 * selected folders, hands them to the parent's AcceptFarmFieldFileSyncLinks, and closes the
 * window. Cancel only closes it. The control at the end only loads its XAML.
 */
using CropRecordsClientDB;
using GongSolutions.Wpf.DragDrop;
using CropRecordsWPF;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Sync;
namespace DalbeZo.Views.FarmView.FarmSharing
{
    /// <summary>
    /// One choice in the company list, pairing the ID used to match links with the name shown to
    /// the user.
    /// </summary>
    public class CompanyToLinkTo
    {
        public Guid CompanyID { get; set; }
        public string CompanyName { get; set; }

        public CompanyToLinkTo(Guid companyID, string companyName)
        {
            CompanyID = companyID;
            CompanyName = companyName;
        }
    }

    public class FarmSharing_AcceptFileSyncLink_ViewModel : ViewModelBase
    {

        #region Properties ****************************************************************************************************************************************************

        /// <summary>
        /// Set by SetData and read again by ContinueButtonPressed, so the selection is re-scanned
        /// against the parent's current folders when Continue is pressed.
        /// </summary>
        private FarmSharing_ViewModel _ParentViewModel;

        public BindingList<CompanyToLinkTo> CompaniesToLinkTo { get; set; }

        private CompanyToLinkTo _CompanyToLinkTo;
        public CompanyToLinkTo CompanyToLinkTo
        {
            get
            {
                return _CompanyToLinkTo;
            }
            set
            {
                _CompanyToLinkTo = value;
                // Because enabled is fixed at true, any assignment, including null, turns the
                // Continue button on.
                SetContinueButtonEnabledDisabled();
                this.RaisePropertyChanged("CompanyToLinkTo");
            }
        }
        #endregion Properties

        public FarmSharing_AcceptFileSyncLink_ViewModel()
        {
            CompaniesToLinkTo = new BindingList<CompanyToLinkTo>();
        }

        /// <summary>
        /// Clears and rebuilds the list on every call. For example, folder 1 has a Requested link
        /// to company A, and folder 2 has Requested links to A and B: the list becomes A, B, with A
        /// added once. Unselected folders and links in any other status are ignored.
        /// </summary>
        public void SetData(FarmSharing_ViewModel parentViewModel)
        {
            _ParentViewModel = parentViewModel;

            CompaniesToLinkTo.Clear();

            foreach (var gkff in parentViewModel.GKFieldFolders)
            {
                if (gkff.RowSelected)
                {
                    foreach (var link in gkff.GKField.Links)
                    {
                        if (link.ThisCompanyStatus == "Requested")
                        {
                            // Deduplicates by company ID only, so the name kept is the one from
                            // the first matching link.
                            if (!CompaniesToLinkTo.Any(t => t.CompanyID == link.OtherCompanyID))
                            {
                                CompaniesToLinkTo.Add(new CompanyToLinkTo(link.OtherCompanyID, link.OtherCompanyName));
                            }
                        }
                    }
                }
            }
        }

        private void SetContinueButtonEnabledDisabled()
        {
            bool enabled = true;

            // Skips the assignment when the value already matches, which avoids a redundant
            // PropertyChanged notification.
            if (this.ContinueButtonEnabled != enabled)
            {
                this.ContinueButtonEnabled = enabled;
            }
        }

        private bool _ContinueButtonEnabled;
        public bool ContinueButtonEnabled
        {
            get
            {
                return _ContinueButtonEnabled;
            }
            set
            {
                _ContinueButtonEnabled = value;
                this.RaisePropertyChanged("ContinueButtonEnabled");
            }
        }

        private System.Windows.Input.ICommand continueCommand;
        public System.Windows.Input.ICommand ContinueCommand
        {
            get
            {
                // Created lazily on first read and cached, so every binding gets the same command
                // instance.
                return continueCommand ?? (continueCommand = new CropRecordsWPF.DelegateCommand(ContinueButtonPressed));
            }
        }
        /// <summary>
        /// Reads CompanyToLinkTo.CompanyID directly, so a company must be selected before this
        /// runs. With Guid.Empty, nothing is accepted, but the window still closes.
        /// </summary>
        private void ContinueButtonPressed()
        {
            List<Guid> list = new List<Guid>();

            if (this.CompanyToLinkTo.CompanyID != Guid.Empty)
            {
                foreach (var gkff in _ParentViewModel.GKFieldFolders)
                {
                    if (gkff.RowSelected)
                    {
                        foreach (var link in gkff.GKField.Links)
                        {
                            // Gathers one ID per link. For example, two selected folders that
                            // share link ID X with company A, plus a third with link Y to A, give
                            // the list [X, Y].
                            if (((link.OtherCompanyID == CompanyToLinkTo.CompanyID) &&
                                (link.ThisCompanyStatus == "Requested")) &&
                                 (!list.Any(t => t == link.FileSyncTopicLinkID)))
                            {
                                list.Add(link.FileSyncTopicLinkID);
                            }
                        }
                    }
                }

                _ParentViewModel.AcceptFarmFieldFileSyncLinks(list);
            }

            // Runs whether or not any links were sent, so the dialog always closes after Continue.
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

    /// <summary>
    /// Interaction logic
    /// </summary>
    public partial class FarmSharing_AcceptFileSyncLink_WPF : UserControl
    {
        public FarmSharing_AcceptFileSyncLink_WPF()
        {
            InitializeComponent();
        }

    }
}

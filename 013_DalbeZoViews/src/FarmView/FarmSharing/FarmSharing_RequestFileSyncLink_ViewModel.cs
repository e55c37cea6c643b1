/*
 * Asks the parent view model to create file-sync links with one chosen company, carrying a share
 * direction and a set of content options. SetData stores the parent and fills CompaniesToLinkTo
 * from the given company list, sorted in place by BindingListHelper. The bool fields back check
 * boxes and start with Images, MapsData and EverythingElse turned on. Continue builds a
 * comma-separated options string from them, awaits CreateFarmFieldFileSyncLinks, and then closes
 * the window. SetData must run before Continue, and a company must be selected first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CropRecordsPCL.Sync;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    public class FarmSharing_RequestFileSyncLink_ViewModel : ViewModelBase
    {

        private FarmSharing_ViewModel _ParentViewModel;
        private ServerSync_GetCompanyFarmPermissions_Company_V1 _CompanyToLinkTo;

        /// <summary>
        /// Passed unchanged to the parent as the direction argument. No code in this class changes
        /// it.
        /// </summary>
        private string shareDirection = "1-Way Send";
        /// <summary>
        /// These defaults are what gets sent if the user changes nothing.
        /// </summary>
        private bool images = true;
        private bool mapsData = true;
        private bool modData = false;
        private bool pointData = false;
        private bool zoneMaps = false;
        private bool zoneOutputArchives = false;
        private bool everythingElse = true;

        /// <summary>
        /// False until CompanyToLinkTo is first assigned.
        /// </summary>
        private bool _ContinueButtonEnabled;


        public BindingList<ServerSync_GetCompanyFarmPermissions_Company_V1> CompaniesToLinkTo { get; set; }

        public ServerSync_GetCompanyFarmPermissions_Company_V1 CompanyToLinkTo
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


        public string ShareDirection
        {
            get { return shareDirection; }
            // This setter raises no PropertyChanged, so a change made in code does not refresh the
            // view.
            set { shareDirection = value; }
        }

        public bool Images
        {
            get { return images; }
            set
            {
                images = value;
                RaisePropertyChanged("Images");
            }
        }

        public bool MapsData
        {
            get { return mapsData; }
            set
            {
                mapsData = value;
                RaisePropertyChanged("MapsData");
            }
        }

        public bool ModData
        {
            get { return modData; }
            set
            {
                modData = value;
                RaisePropertyChanged("ModData");
            }
        }

        public bool PointData
        {
            get { return pointData; }
            set
            {
                pointData = value;
                RaisePropertyChanged("PointData");
            }
        }

        public bool ZoneMaps
        {
            get { return zoneMaps; }
            set
            {
                zoneMaps = value;
                RaisePropertyChanged("ZoneMaps");
            }
        }

        public bool ZoneOutputArchives
        {
            get { return zoneOutputArchives; }
            set
            {
                zoneOutputArchives = value;
                RaisePropertyChanged("ZoneOutputArchives");
            }
        }

        public bool EverythingElse
        {
            get { return everythingElse; }
            set { 
                everythingElse = value;
                RaisePropertyChanged("EverythingElse");
            }
        }

        public FarmSharing_RequestFileSyncLink_ViewModel()
            : base()
        {
            CompaniesToLinkTo = new BindingList<ServerSync_GetCompanyFarmPermissions_Company_V1>();
        }


        public void SetData(List<ServerSync_GetCompanyFarmPermissions_Company_V1> AffiliatedCompanies,
            FarmSharing_ViewModel parentViewModel)
        {
            _ParentViewModel = parentViewModel;


            // Cleared first so a repeated SetData replaces the list instead of extending it.
            CompaniesToLinkTo.Clear();
            foreach (ServerSync_GetCompanyFarmPermissions_Company_V1 company in AffiliatedCompanies) {
                CompaniesToLinkTo.Add(company);
            }


            // Sorts the bound list in place after it has been filled.
            CropRecordsWPF.Helper.BindingListHelper.Sort(CompaniesToLinkTo);
        }


        private void SetContinueButtonEnabledDisabled()
        {
            // The chosen company is not checked, so any assignment enables Continue.
            bool buttonEnabled = true;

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

        public System.Windows.Input.ICommand ContinueCommand
        {
            get
            {
                // Unlike CancelCommand, a new command object is built on every read of this
                // property.
                return new CropRecordsWPF.DelegateCommand(async () => {

                    List<Guid> affiliatedCompanyIDs = new List<Guid>();

                    // An empty CompanyID skips link creation, but the window still closes.
                    if (this.CompanyToLinkTo.CompanyID != Guid.Empty)
                    {
                        // The parent takes a list, but this dialog always sends exactly one
                        // company.
                        affiliatedCompanyIDs.Add(this.CompanyToLinkTo.CompanyID);

                        List<string> options = new List<string>();
                        // "Include" is always first. The other entries follow in a fixed order:
                        // All, Images, MapsData, ModData, PointData, ZoneMaps, ZoneOutputArchives.
                        // With the defaults the result is "Include,All,Images,MapsData". With
                        // every box cleared it is just "Include".
                        options.Add("Include");
                        if (everythingElse)
                        {
                            options.Add("All");
                        }
                        if (images)
                        {
                            options.Add("Images");
                        }
                        if (mapsData)
                        {
                            options.Add("MapsData");
                        }
                        if (modData)
                        {
                            options.Add("ModData");
                        }
                        if (pointData)
                        {
                            options.Add("PointData");
                        }
                        if (zoneMaps)
                        {
                            options.Add("ZoneMaps");
                        }
                        if (zoneOutputArchives)
                        {
                            options.Add("ZoneOutputArchives");
                        }
                        string optionsJoined = string.Join(",", options);

                        // The window closes only after this await completes.
                        await _ParentViewModel.CreateFarmFieldFileSyncLinks(affiliatedCompanyIDs, optionsJoined, shareDirection);
                    }

                    CloseParentWindow();

                });
            }
        }

        private System.Windows.Input.ICommand cancelCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                // Created once and cached.
                return cancelCommand ?? (cancelCommand = new CropRecordsWPF.DelegateCommand(CancelButtonPressed));
            }
        }

        private void CancelButtonPressed()
        {
            CloseParentWindow();
        }
    }
}

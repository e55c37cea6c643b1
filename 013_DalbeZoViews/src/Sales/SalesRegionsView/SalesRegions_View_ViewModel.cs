/*
 * Drives the sales regions screen for one company: it lists the company's regions as row view
 * models, creates new regions and hosts the contact picker. SetApp must run after construction; it
 * sets the company and header, loads the picker's contacts and then the region rows. New, changed
 * and deleted regions reach the list only through the region notification event, which adds,
 * refreshes or removes rows by region ID for this company. A row's add button reaches
 * ChildAddContactButtonPressedAction, which aims the shared picker at that row's region and opens
 * it.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;

namespace DalbeZo.Views.Sales.SalesRegionsView
{
    public class SalesRegions_View_ViewModel : ViewModelBase
    {
        ClientDeviceUser clientDeviceUser;
        private Company company;

        public BindingList<SalesRegions_View_Row_ViewModel> SalesRegions { get; set; }
        public SalesRegions_View_ContactPicker_ViewModel ContactPicker { get; set; }

        public override Type WPFViewType()
        {
            return typeof(SalesRegions_View);
        }


        private string companyName = "";
        public string CompanyName => companyName;

        private bool showContactPicker = false;
        public bool ShowContactPicker
        {
            get { return showContactPicker; }
            set { showContactPicker = value; RaisePropertyChanged(nameof(ShowContactPicker)); }
        }


        /// <summary>
        /// The device user is kept for the picker, which needs it in SetApp to find the company's
        /// contacts.
        /// </summary>
        public SalesRegions_View_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            this.clientDeviceUser = clientDeviceUser;

            SalesRegions = new BindingList<SalesRegions_View_Row_ViewModel>();
            ContactPicker = new SalesRegions_View_ContactPicker_ViewModel();
        }


        public void SetApp(CropRecordsApp app, Company company)
        {
            App = app;

            this.company = company;
            this.companyName = company.CompanyName;
            RaisePropertyChanged(nameof(CompanyName));

            // For a company named X the header reads "Business Regions - X".
            HeaderText = string.Format("Business Regions - {0}", company.CompanyName);

            ContactPicker.SetApp(App, clientDeviceUser);

            LoadData();
        }

        public void LoadData()
        {
            // Clearing first means a second LoadData replaces the rows instead of appending.
            ViewModelBase_Manager.ClearBindingList(SalesRegions);



            var salesRegions = Company_Manager.CompanySalesRegions(company);

            foreach(var salesRegion in salesRegions)
            {
                var newViewModel = new SalesRegions_View_Row_ViewModel();
                newViewModel.SetCompanySalesRegion(App, salesRegion);
                // Each row gets the same parent command, so its add button opens the picker for
                // that row.
                newViewModel.OnAddButtonPressedCommand = ChildAddContactButtonPressedCommand;
                SalesRegions.Add(newViewModel);
            }
        }




        private System.Windows.Input.ICommand addButtonCommand;
        public System.Windows.Input.ICommand AddButtonCommand
        {
            get
            {
                return this.addButtonCommand ?? (this.addButtonCommand = new CropRecordsWPF.DelegateCommand(AddButtonAction));
            }
        }

        private void AddButtonAction()
        {
            // Creates and saves a region named "New Region" for this company; no row is added
            // here, it appears when the Create notification is handled.
            var newSalesRegion = new CropRecordsClientDB.CompanySalesRegion(this.company.DBInfo)
            {
                CompanyID = company.CompanyID,
                SalesRegionName = "New Region",
            };
            newSalesRegion.Save();
        }




        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanySalesRegion_EventArgs>.AddHandler(App.crNotificationSource, "CompanySalesRegion_Event", On_CompanySalesRegion_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanySalesRegion_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanySalesRegion_Event", On_CompanySalesRegion_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_CompanySalesRegion_Event(object Source, CompanySalesRegion_EventArgs args)
        {

            // Events for other companies are ignored.
            if (args.CompanyID == company.CompanyID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // The new region is loaded by its ID and shown only if it exists in storage,
                    // so a Create event for a record already gone adds no row.
                    var newSalesRegion = new CompanySalesRegion(company.DBInfo, args.CompanySalesRegionID);
                    if (newSalesRegion.ExistsInDatabase)
                    {
                        var newViewModel = new SalesRegions_View_Row_ViewModel();
                        newViewModel.SetCompanySalesRegion(App, newSalesRegion);
                        newViewModel.OnAddButtonPressedCommand = ChildAddContactButtonPressedCommand;
                        SalesRegions.Add(newViewModel);
                    }

                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // Update and Destroy match rows on region ID, which each row exposes as its
                    // ID.
                    ViewModelBase_Manager.RefreshMatchingItems(SalesRegions, args.CompanySalesRegionID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(SalesRegions, args.CompanySalesRegionID);
                }
            }
        }


        private System.Windows.Input.ICommand closeChooseContactsPopupCommand;
        public System.Windows.Input.ICommand CloseChooseContactsPopupCommand
        {
            get
            {
                return this.closeChooseContactsPopupCommand ?? (this.closeChooseContactsPopupCommand = new CropRecordsWPF.DelegateCommand(CloseChooseContactsPopupAction));
            }
        }

        private void CloseChooseContactsPopupAction()
        {
            ShowContactPicker = false;
        }



        RelayCommand<SalesRegions_View_Row_ViewModel> childAddContactButtonPressedCommand;
        public RelayCommand<SalesRegions_View_Row_ViewModel> ChildAddContactButtonPressedCommand
        {
            get
            {
                return this.childAddContactButtonPressedCommand ?? (this.childAddContactButtonPressedCommand = new RelayCommand<SalesRegions_View_Row_ViewModel>(ChildAddContactButtonPressedAction));
            }
        }

        private async Task ChildAddContactButtonPressedAction(SalesRegions_View_Row_ViewModel childViewModel)
        {
            ContactPicker.SetSalesRegion(childViewModel.CompanySalesRegion);
            // The picker is aimed at the region before it is shown, so it opens with that region's
            // contacts already marked.
            ShowContactPicker = true;
        }






        public override void Dispose()
        {
            // Rows are cleared before the base class runs its own disposal.
            ViewModelBase_Manager.ClearBindingList(SalesRegions);





            base.Dispose();
        }
    }
}

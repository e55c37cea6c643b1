/*
 * Lists one company's soil sample packages as row view models and keeps that list in step with
 * create, update and destroy events for the same company. SetApp stores the app and company, then
 * LoadData rebuilds the rows from Company_Manager. The add command only saves a new package; the
 * matching row appears through the create event handled here. Handlers are attached through
 * WeakEventManager on the app's notification source, and each step checks SubscribedToEvents
 * first.
 */
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
namespace DalbeZo.Views.SoilSampling.CompanySoilSamplePackagesScreen
{
    public class CompanySoilSamplePackages_View_ViewModel:ViewModelBase
    {
        Company company;
        DBInfo dbinfo;
        public override Type WPFViewType()
        {
            return typeof(CompanySoilSamplePackages_View);
        }
        public string CompanyName
        {
            get => companyName;
        }
        public BindingList<CompanySoilSamplePackages_View_Row_ViewModel> Packages { get; set; }

        string companyName="";

        public CompanySoilSamplePackages_View_ViewModel()
        {
            Packages = new BindingList<CompanySoilSamplePackages_View_Row_ViewModel>();
        }

        /// <summary>
        /// App and company are set before LoadData because each row is built with App and the query
        /// reads the company.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company)
        {
            App = app;
            this.company = company;
            companyName = this.company.CompanyName;
            RaisePropertyChanged("CompanyName");
            dbinfo = company.DBInfo;
            LoadData();
            HeaderText = "Packages";
        }

        public void LoadData()
        {
            // Clearing first means repeated calls replace the rows instead of duplicating them.
            Packages.Clear();
            var companyPackages = Company_Manager.CompanySoilSamplePackages(company);
            foreach (var package in companyPackages)
            {
                CompanySoilSamplePackages_View_Row_ViewModel packageViewModel =new CompanySoilSamplePackages_View_Row_ViewModel();
                packageViewModel.SetPackage(App, package);
                Packages.Add(packageViewModel);
            }
        }

        private System.Windows.Input.ICommand? addCommand;
        public System.Windows.Input.ICommand AddCommand
        {
            get
            {
                if (addCommand == null)
                {
                    addCommand = new DelegateCommand(this.AddButtonCommand);
                }

                return addCommand;
            }
        }
        void AddButtonCommand()
        {
            // The package gets the current company's CompanyID before Save; this method never adds
            // a row to Packages itself.
            CompanySoilSamplePackage package = new CompanySoilSamplePackage(dbinfo);
            package.CompanyID = company.CompanyID;
            package.Save();
        }

        #region SubscribedEvents


        public override void SubscribeEvents()
        {
            // The handler is added only while SubscribedToEvents is false, and the base step runs
            // in either case. App must already be set, since its notification source is read here.
            if (!SubscribedToEvents)
            {
                // WeakEventManager holds the handler weakly, so the notification source does not
                // keep this view model alive.
                System.Windows.WeakEventManager<CREventSource, CompanySoilSamplePackage_EventArgs>.AddHandler(App.crNotificationSource, "CompanySoilSamplePackage_Event", On_CompanySoilSamplePackage_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                System.Windows.WeakEventManager<CREventSource, CompanySoilSamplePackage_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanySoilSamplePackage_Event", On_CompanySoilSamplePackage_Event);

            }
            base.UnsubscribeEvents();
        }
        public void On_CompanySoilSamplePackage_Event(object Source, CompanySoilSamplePackage_EventArgs args)
        {
            // Events for other companies are ignored. Otherwise the verb selects adding a row for
            // the new id, refreshing rows matching the id, or removing them.
            if (args.CompanyID == company.CompanyID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    ViewModelBase_Extended_Manager.AddNewItem<CompanySoilSamplePackages_View_Row_ViewModel>(Packages, company.DBInfo, args.CompanySoilSamplePackageID);

                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems<CompanySoilSamplePackages_View_Row_ViewModel>(Packages, args.CompanySoilSamplePackageID);

                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems<CompanySoilSamplePackages_View_Row_ViewModel>(Packages, args.CompanySoilSamplePackageID);
                }
            }
        }
        #endregion
        public override void Dispose()
        {
            // The rows go through ViewModelBase_Manager.ClearBindingList before the base disposal
            // runs.
            ViewModelBase_Manager.ClearBindingList<CompanySoilSamplePackages_View_Row_ViewModel>(Packages);
            base.Dispose();
        }
    }
}

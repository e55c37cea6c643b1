/*
 * Builds an admin overview of partner companies for invoicing. It fetches the company list from
 * the server, wraps each company in a row view model made by the injected factory, and sums the
 * visible rows into read-only totals that the view binds to. Search text and the hide-empty switch
 * are pushed down to every row, and after each search change the totals are rebuilt from the rows
 * that stay visible. The same visible rows can be exported to a CSV file. The invoice commands
 * hand the non-empty companies, or the current tabbed view, to the two tab navigators, and loading
 * only begins once SetApp is called.
 */
using DalbeZo.Views.Invoices;
using DalbeZo.Views.Invoices.CreateInvoices;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Input;
using RenraTec.CSV;

namespace DalbeZo.Views.UserView.AdminInvoicingOverview
{
    /// <summary>
    /// Holds one row per company in Partners and one backing field per column total. Most totals
    /// expose only a getter, so their fields change only inside CalculateTotals, which resets them,
    /// sums the visible rows and then raises one change notice per total.
    /// </summary>
    [SRDITransient]
    public class AdminInvoicingOverview_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns the WPF view type paired with this view model; the type is fixed, so every
        /// instance maps to the same view.
        /// </summary>
        public override Type WPFViewType() { return typeof(AdminInvoicingOverview_View); }

        /// <summary>
        /// Used only by CreateInvoicesCommand, which hands it the current tabbed view and the list
        /// of non-empty companies.
        /// </summary>
        private readonly CreateInvoices_TabNavigator _createInvoicesTabNavigator;
        /// <summary>
        /// Used only by ShowPastInvoicesCommand to open the past invoices display in the current
        /// tabbed view.
        /// </summary>
        private readonly PastInvoices_TabNavigator _pastInvoicesTabNavigator;

        /// <summary>
        /// Called once per company in LoadPartners, so each reload gets fresh row instances rather
        /// than reusing the old ones.
        /// </summary>
        ViewModel_Factory<AdminInvoicingOverview_CompanyRow> _viewModelFactoryAdminInvoicingOverviewCompanyRow;

        /// <summary>
        /// Only stores the injected dependencies and sets the header. No server request is made
        /// here; rows appear only after SetApp or RefreshCommand runs LoadPartners.
        /// </summary>
        public AdminInvoicingOverview_ViewModel(
            ViewModel_Factory<AdminInvoicingOverview_CompanyRow> viewModelFactoryAdminInvoicingOverviewCompanyRow,
            CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            CreateInvoices_TabNavigator createInvoicesTabNavigator,
            PastInvoices_TabNavigator pastInvoicesTabNavigator)
        {
            this._createInvoicesTabNavigator = createInvoicesTabNavigator;
            this._pastInvoicesTabNavigator = pastInvoicesTabNavigator;

            _cdu = clientDeviceUser;
            _serverConnection = serverConnection;

            _viewModelFactoryAdminInvoicingOverviewCompanyRow = viewModelFactoryAdminInvoicingOverviewCompanyRow;

            HeaderText = "Partner Invoicing";
        }

        /// <summary>
        /// Passed to each row's SetCompany together with that row's company data during
        /// LoadPartners.
        /// </summary>
        private CropRecordsClientDB.ClientDeviceUser _cdu;

        /// <summary>
        /// Used only by LoadPartners to request the company list.
        /// </summary>
        private MELLAREXServerConnection _serverConnection;

        #region Overview Properties

        /// <summary>
        /// Starts as an empty list, so bindings and loops over it never see null before the first
        /// load. LoadPartners clears and refills this same instance rather than assigning a new one
        /// through the setter.
        /// </summary>
        private BindingList<AdminInvoicingOverview_CompanyRow> _partners = new();
        public BindingList<AdminInvoicingOverview_CompanyRow> Partners
        {
            get { return _partners; }
            set { _partners = value; RaisePropertyChanged(nameof(Partners)); }
        }

        /// <summary>
        /// Set true at the start of LoadPartners and back to false only after the rows are built
        /// and the totals are computed.
        /// </summary>
        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; RaisePropertyChanged(nameof(IsLoading)); }
        }

        /// <summary>
        /// This total and all the totals below it up to the RX file counts have only a getter.
        /// CalculateTotals writes the field and then raises the notice with the property name as a
        /// string literal, so renaming one of these properties also means renaming its string
        /// there.
        /// </summary>
        private int _thisYearFieldsMappedTotal;
        public int ThisYearFieldsMappedTotal
        {
            get { return _thisYearFieldsMappedTotal; }
        }

        private int _lastYearFieldsMappedTotal;
        public int LastYearFieldsMappedTotal
        {
            get { return _lastYearFieldsMappedTotal; }
        }

        private double _thisSpringNewMappedAcresTotal;
        public double ThisSpringNewMappedAcresTotal
        {
            get { return _thisSpringNewMappedAcresTotal; }
        }

        private double _thisSpringNonBilledAcresTotal;
        public double ThisSpringNonBilledAcresTotal
        {
            get { return _thisSpringNonBilledAcresTotal; }
        }

        private double _thisSpringDemoAcresTotal;
        public double ThisSpringDemoAcresTotal
        {
            get { return _thisSpringDemoAcresTotal; }
        }

        private double _thisFallNewMappedAcresTotal;
        public double ThisFallNewMappedAcresTotal
        {
            get { return _thisFallNewMappedAcresTotal; }
        }

        private double _thisFallNonBilledAcresTotal;
        public double ThisFallNonBilledAcresTotal
        {
            get { return _thisFallNonBilledAcresTotal; }
        }

        private double _thisFallDemoAcresTotal;
        public double ThisFallDemoAcresTotal
        {
            get { return _thisFallDemoAcresTotal; }
        }

        private double _thisYearNewMappedAcresTotal;
        public double ThisYearNewMappedAcresTotal
        {
            get { return _thisYearNewMappedAcresTotal; }
        }

        private double _thisYearNonBilledAcresTotal;
        public double ThisYearNonBilledAcresTotal
        {
            get { return _thisYearNonBilledAcresTotal; }
        }

        private double _thisYearDemoAcresTotal;
        public double ThisYearDemoAcresTotal
        {
            get { return _thisYearDemoAcresTotal; }
        }

        private double _lastSpringNewMappedAcresTotal;
        public double LastSpringNewMappedAcresTotal
        {
            get { return _lastSpringNewMappedAcresTotal; }
        }

        private double _lastSpringNonBilledAcresTotal;
        public double LastSpringNonBilledAcresTotal
        {
            get { return _lastSpringNonBilledAcresTotal; }
        }

        private double _lastSpringDemoAcresTotal;
        public double LastSpringDemoAcresTotal
        {
            get { return _lastSpringDemoAcresTotal; }
        }

        private double _lastFallNewMappedAcresTotal;
        public double LastFallNewMappedAcresTotal
        {
            get { return _lastFallNewMappedAcresTotal; }
        }

        private double _lastFallNonBilledAcresTotal;
        public double LastFallNonBilledAcresTotal
        {
            get { return _lastFallNonBilledAcresTotal; }
        }

        private double _lastFallDemoAcresTotal;
        public double LastFallDemoAcresTotal
        {
            get { return _lastFallDemoAcresTotal; }
        }

        private double _lastYearNewMappedAcresTotal;
        public double LastYearNewMappedAcresTotal
        {
            get { return _lastYearNewMappedAcresTotal; }
        }

        private double _lastYearNonBilledAcresTotal;
        public double LastYearNonBilledAcresTotal
        {
            get { return _lastYearNonBilledAcresTotal; }
        }

        private double _lastYearDemoAcresTotal;
        public double LastYearDemoAcresTotal
        {
            get { return _lastYearDemoAcresTotal; }
        }

        private double _thisYearAnnualAcresFallTotal;
        public double ThisYearAnnualAcresFallTotal
        {
            get { return _thisYearAnnualAcresFallTotal; }
        }

        private double _thisYearAnnualAcresSpringTotal;
        public double ThisYearAnnualAcresSpringTotal
        {
            get { return _thisYearAnnualAcresSpringTotal; }
        }

        private double _lastYearAnnualAcresTotal;
        public double LastYearAnnualAcresTotal
        {
            get { return _lastYearAnnualAcresTotal; }
        }

        private double _thisYearScoutingAcresTotal;
        public double ThisYearScoutingAcresTotal
        {
            get { return _thisYearScoutingAcresTotal; }
        }

        private double _lastYearScoutingAcresTotal;
        public double LastYearScoutingAcresTotal
        {
            get { return _lastYearScoutingAcresTotal; }
        }

        /// <summary>
        /// Integer counts summed the same way as the acre totals; an int sum can overflow only if
        /// the row counts themselves are extremely large.
        /// </summary>
        private int _thisYearDemoCountTotal;
        public int ThisYearDemoCountTotal
        {
            get { return _thisYearDemoCountTotal; }
        }

        private int _lastYearDemoCountTotal;
        public int LastYearDemoCountTotal
        {
            get { return _lastYearDemoCountTotal; }
        }

        private int _thisYearRxFilesTotal;
        public int ThisYearRxFilesTotal
        {
            get { return _thisYearRxFilesTotal; }
        }

        private int _lastYearRxFilesTotal;
        public int LastYearRxFilesTotal
        {
            get { return _lastYearRxFilesTotal; }
        }

        private int _thisYearRxFilesMadeByBeldavioTotal;
        public int ThisYearRxFilesMadeByBeldavioTotal
        {
            get { return _thisYearRxFilesMadeByBeldavioTotal; }
        }

        private int _lastYearRxFilesMadeByBeldavioTotal;
        public int LastYearRxFilesMadeByBeldavioTotal
        {
            get { return _lastYearRxFilesMadeByBeldavioTotal; }
        }

        private int _thisYearRxFilesMadeByPartnerTotal;
        public int ThisYearRxFilesMadeByPartnerTotal
        {
            get { return _thisYearRxFilesMadeByPartnerTotal; }
        }

        private int _lastYearRxFilesMadeByPartnerTotal;
        public int LastYearRxFilesMadeByPartnerTotal
        {
            get { return _lastYearRxFilesMadeByPartnerTotal; }
        }

        /// <summary>
        /// These four ElnoRex and Ypp totals also have public setters that raise their own notice.
        /// CalculateTotals still writes their fields directly and raises the notices itself after
        /// the loop, so the setters are not used during a recalculation.
        /// </summary>
        private double _thisYearElnoRexAcresTotal;
        public double ThisYearElnoRexAcresTotal
        {
            get { return _thisYearElnoRexAcresTotal; }
            set { _thisYearElnoRexAcresTotal = value; RaisePropertyChanged("ThisYearElnoRexAcresTotal"); }
        }

        private double _lastYearElnoRexAcresTotal;
        public double LastYearElnoRexAcresTotal
        {
            get { return _lastYearElnoRexAcresTotal; }
            set { _lastYearElnoRexAcresTotal = value; RaisePropertyChanged("LastYearElnoRexAcresTotal"); }
        }

        private double _thisYearYppAcresTotal;
        public double ThisYearYppAcresTotal
        {
            get { return _thisYearYppAcresTotal; }
            set { _thisYearYppAcresTotal = value; RaisePropertyChanged("ThisYearYppAcresTotal"); }
        }

        private double _lastYearYppAcresTotal;
        public double LastYearYppAcresTotal
        {
            get { return _lastYearYppAcresTotal; }
            set { _lastYearYppAcresTotal = value; RaisePropertyChanged("LastYearYppAcresTotal"); }
        }

        /// <summary>
        /// Reacts only to an actual change. Null and "" count as different values, so clearing the
        /// box from its initial null state still runs the filter, and with it CalculateTotals,
        /// once.
        /// </summary>
        private string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (_searchText != value)
                {
                    _searchText = value;
                    RaisePropertyChanged(nameof(SearchText));
                    // Runs Filter on every row and then recalculates the totals, so the totals
                    // always follow the rows left visible by the new text.
                    FilterCompanies();
                }
            }
        }

        /// <summary>
        /// Defaults to true. LoadPartners copies the current value into each new row, so the
        /// setting survives a refresh.
        /// </summary>
        private bool _hideEmptyPartners = true;
        public bool HideEmptyPartners
        {
            get { return _hideEmptyPartners; }
            set
            {
                if (_hideEmptyPartners != value)
                {
                    _hideEmptyPartners = value;
                    RaisePropertyChanged(nameof(HideEmptyPartners));
                    // Only each row's HideEmpty is set here. This setter does not call
                    // CalculateTotals, so any change it makes to row visibility reaches the totals
                    // only on the next filter or load.
                    foreach (var partner in _partners)
                    {
                        partner.HideEmpty = _hideEmptyPartners;
                    }
                }
            }
        }

        #endregion Overview Properties

        /// <summary>
        /// Stores the app and then starts LoadPartners without awaiting it, so this method returns
        /// while the server request is still running.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadPartners();
        }

        /// <summary>
        /// Clears the rows, awaits the company list, and builds one row per company with the
        /// current user, tabbed view and hide-empty state. It then reapplies any search text or
        /// recalculates the totals directly.
        /// </summary>
        public async Task LoadPartners()
        {
            IsLoading = true;
            // Clearing first lets a refresh replace the rows instead of appending duplicates of
            // companies already shown.
            ClearBindingList(Partners);

            // A null result adds no rows. The totals are still recalculated afterwards, so every
            // total drops to zero instead of keeping stale values from the previous load.
            var resultsDto = await GetLivingReportCompaniesRequest.GetLivingReportCompanies(_serverConnection);
            if (resultsDto != null)
            {
                foreach (var company in resultsDto.Companies)
                {
                    // Each row is configured before it is added, so it never enters the bound list
                    // without its company data, tabbed view and hide-empty setting.
                    var partnerRow = _viewModelFactoryAdminInvoicingOverviewCompanyRow.GetViewModel();
                    partnerRow.SetCompany(_cdu, company);
                    partnerRow.TabbedView = TabbedView;
                    partnerRow.HideEmpty = _hideEmptyPartners;
                    // Rows are added to the backing field, which is the same BindingList the
                    // Partners property returns, so the bound list sees each addition.
                    _partners.Add(partnerRow);
                }
            }

            // A single Partners notice is raised after all rows are in place, in addition to the
            // per-item changes the list reports.
            RaisePropertyChanged("Partners");
            // Totals are recalculated after all rows are added. Any search text still entered is
            // applied to the reloaded rows first, so the totals match the visible rows.
            if (!string.IsNullOrEmpty(_searchText))
                FilterCompanies();
            else
                CalculateTotals();
            // Reached only after the totals are computed, so the loading state covers the whole
            // rebuild.
            IsLoading = false;
        }

        /// <summary>
        /// A new command is built each time this property is read. Running it starts LoadPartners
        /// without awaiting, which discards all rows and builds them again from the server.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    LoadPartners();
                });
            }
        }

        /// <summary>
        /// Goes through the SearchText setter, so clearing the text also runs FilterCompanies and
        /// CalculateTotals whenever the text was not already "".
        /// </summary>
        public ICommand ClearSearchText
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SearchText = "";
                });
            }
        }

        /// <summary>
        /// Calculates the totals for the visible Partner Rows
        /// </summary>
        public void CalculateTotals()
        {
            // Every field is zeroed before summing. Without this reset, each call would add the
            // visible rows on top of the previous totals and the figures would grow on every
            // search keystroke.
            _thisYearAnnualAcresFallTotal = 0;
            _thisYearAnnualAcresSpringTotal = 0;
            _lastYearAnnualAcresTotal = 0;
            _thisYearFieldsMappedTotal = 0;
            _lastYearFieldsMappedTotal = 0;
            _thisYearDemoCountTotal = 0;
            _lastYearDemoCountTotal = 0;
            _thisYearScoutingAcresTotal = 0;
            _lastYearScoutingAcresTotal = 0;
            _thisSpringNewMappedAcresTotal = 0;
            _thisSpringNonBilledAcresTotal = 0;
            _thisSpringDemoAcresTotal = 0;
            _thisFallNewMappedAcresTotal = 0;
            _thisFallNonBilledAcresTotal = 0;
            _thisFallDemoAcresTotal = 0;
            _thisYearNewMappedAcresTotal = 0;
            _thisYearNonBilledAcresTotal = 0;
            _thisYearDemoAcresTotal = 0;
            _lastSpringNewMappedAcresTotal = 0;
            _lastSpringNonBilledAcresTotal = 0;
            _lastSpringDemoAcresTotal = 0;
            _lastFallNewMappedAcresTotal = 0;
            _lastFallNonBilledAcresTotal = 0;
            _lastFallDemoAcresTotal = 0;
            _lastYearNewMappedAcresTotal = 0;
            _lastYearNonBilledAcresTotal = 0;
            _lastYearDemoAcresTotal = 0;
            _thisYearRxFilesTotal = 0;
            _lastYearRxFilesTotal = 0;
            _thisYearRxFilesMadeByBeldavioTotal = 0;
            _lastYearRxFilesMadeByBeldavioTotal = 0;
            _thisYearRxFilesMadeByPartnerTotal = 0;
            _lastYearRxFilesMadeByPartnerTotal = 0;
            _thisYearElnoRexAcresTotal = 0;
            _lastYearElnoRexAcresTotal = 0;
            _thisYearYppAcresTotal = 0;
            _lastYearYppAcresTotal = 0;

            // Only rows whose IsVisible is true contribute. For example, visible rows with
            // ThisSpringNewMappedAcres of 120.5 and 80 plus a hidden row with 50 give a
            // ThisSpringNewMappedAcresTotal of 200.5.
            foreach (var partner in _partners)
            {
                if (partner.IsVisible == true)
                {
                    //This Year
                    _thisYearAnnualAcresFallTotal += partner.ThisYearAnnualAcresFall;
                    _thisYearAnnualAcresSpringTotal += partner.ThisYearAnnualAcresSpring;
                    _thisYearFieldsMappedTotal += partner.ThisYearFieldsMapped;
                    _thisYearDemoCountTotal += partner.ThisYearDemoCount;
                    _thisYearScoutingAcresTotal += partner.ThisYearScoutingAcres;
                    _thisSpringNewMappedAcresTotal += partner.ThisSpringNewMappedAcres;
                    _thisSpringNonBilledAcresTotal += partner.ThisSpringNonBilledAcres;
                    _thisSpringDemoAcresTotal += partner.ThisSpringDemoAcres;
                    _thisFallNewMappedAcresTotal += partner.ThisFallNewMappedAcres;
                    _thisFallNonBilledAcresTotal += partner.ThisFallNonBilledAcres;
                    _thisFallDemoAcresTotal += partner.ThisFallDemoAcres;
                    _thisYearNewMappedAcresTotal += partner.ThisYearNewMappedAcres;
                    _thisYearNonBilledAcresTotal += partner.ThisYearNonBilledAcres;
                    _thisYearDemoAcresTotal += partner.ThisYearDemoAcres;

                    //Last Year
                    _lastYearAnnualAcresTotal += partner.LastYearAnnualAcres;
                    _lastYearFieldsMappedTotal += partner.LastYearFieldsMapped;
                    _lastYearDemoCountTotal += partner.LastYearDemoCount;
                    _lastYearScoutingAcresTotal += partner.LastYearScoutingAcres;
                    _lastSpringNewMappedAcresTotal += partner.LastSpringNewMappedAcres;
                    _lastSpringNonBilledAcresTotal += partner.LastSpringNonBilledAcres;
                    _lastSpringDemoAcresTotal += partner.LastSpringDemoAcres;
                    _lastFallNewMappedAcresTotal += partner.LastFallNewMappedAcres;
                    _lastFallNonBilledAcresTotal += partner.LastFallNonBilledAcres;
                    _lastFallDemoAcresTotal += partner.LastFallDemoAcres;
                    _lastYearNewMappedAcresTotal += partner.LastYearNewMappedAcres;
                    _lastYearNonBilledAcresTotal += partner.LastYearNonBilledAcres;
                    _lastYearDemoAcresTotal += partner.LastYearDemoAcres;

                    // The Rx file totals are summed separately from the Beldavio and partner
                    // counts. They keep each row's own total rather than being rebuilt from its
                    // parts here.
                    _thisYearRxFilesTotal += partner.ThisYearRxFilesTotal;
                    _lastYearRxFilesTotal += partner.LastYearRxFilesTotal;
                    _thisYearRxFilesMadeByBeldavioTotal += partner.ThisYearRxFilesMadeByBeldavio;
                    _lastYearRxFilesMadeByBeldavioTotal += partner.LastYearRxFilesMadeByBeldavio;
                    _thisYearRxFilesMadeByPartnerTotal += partner.ThisYearRxFilesMadeByPartner;
                    _lastYearRxFilesMadeByPartnerTotal += partner.LastYearRxFilesMadeByPartner;

                    // These four fields are written directly rather than through their setters, so
                    // no notice is raised per row; the single notices for them come after the
                    // loop.
                    _thisYearElnoRexAcresTotal += partner.ThisYearElnoRexAcres;
                    _lastYearElnoRexAcresTotal += partner.LastYearElnoRexAcres;
                    _thisYearYppAcresTotal += partner.ThisYearYppAcres;
                    _lastYearYppAcresTotal += partner.LastYearYppAcres;
                }
            }

            //This Year
            RaisePropertyChanged("ThisYearAnnualAcresSpringTotal");
            // All notices are raised after the loop by literal property name. A string that does
            // not match its property name leaves that bound total unchanged on screen.
            RaisePropertyChanged("ThisYearAnnualAcresFallTotal");
            RaisePropertyChanged("LastYearAnnualAcresTotal");
            RaisePropertyChanged("ThisYearFieldsMappedTotal");
            RaisePropertyChanged("LastYearFieldsMappedTotal");
            RaisePropertyChanged("ThisYearScoutingAcresTotal");
            RaisePropertyChanged("LastYearScoutingAcresTotal");
            RaisePropertyChanged("ThisSpringNewMappedAcresTotal");
            RaisePropertyChanged("ThisSpringNonBilledAcresTotal");
            RaisePropertyChanged("ThisSpringDemoAcresTotal");
            RaisePropertyChanged("ThisFallNewMappedAcresTotal");
            RaisePropertyChanged("ThisFallNonBilledAcresTotal");
            RaisePropertyChanged("ThisFallDemoAcresTotal");
            RaisePropertyChanged("ThisYearNewMappedAcresTotal");
            RaisePropertyChanged("ThisYearNonBilledAcresTotal");
            RaisePropertyChanged("ThisYearDemoAcresTotal");

            //Last Year
            RaisePropertyChanged("LastSpringNewMappedAcresTotal");
            RaisePropertyChanged("LastSpringNonBilledAcresTotal");
            RaisePropertyChanged("LastSpringDemoAcresTotal");
            RaisePropertyChanged("LastFallNewMappedAcresTotal");
            RaisePropertyChanged("LastFallNonBilledAcresTotal");
            RaisePropertyChanged("LastFallDemoAcresTotal");
            RaisePropertyChanged("LastYearNewMappedAcresTotal");
            RaisePropertyChanged("LastYearNonBilledAcresTotal");
            RaisePropertyChanged("LastYearDemoAcresTotal");

            RaisePropertyChanged("ThisYearDemoCountTotal");
            RaisePropertyChanged("LastYearDemoCountTotal");

            RaisePropertyChanged("ThisYearRxFilesTotal");
            RaisePropertyChanged("LastYearRxFilesTotal");
            RaisePropertyChanged("ThisYearRxFilesMadeByBeldavioTotal");
            RaisePropertyChanged("LastYearRxFilesMadeByBeldavioTotal");
            RaisePropertyChanged("ThisYearRxFilesMadeByPartnerTotal");
            RaisePropertyChanged("LastYearRxFilesMadeByPartnerTotal");

            RaisePropertyChanged("ThisYearElnoRexAcresTotal");
            RaisePropertyChanged("LastYearElnoRexAcresTotal");
            RaisePropertyChanged("ThisYearYppAcresTotal");
            RaisePropertyChanged("LastYearYppAcresTotal");
        }

        /// <summary>
        /// Each row applies the search text to itself and decides its own visibility. The totals
        /// are recalculated afterwards, so only rows still visible are summed.
        /// </summary>
        private void FilterCompanies()
        {
            foreach (var companyRow in _partners)
            {
                companyRow.Filter(_searchText);
            }
            CalculateTotals();
        }

        /// <summary>
        /// The rows are cleared before the base dispose runs, so the list no longer holds them once
        /// this view model is disposed.
        /// </summary>
        public override void Dispose()
        {
            ClearBindingList(_partners);
            base.Dispose();
        }

        /// <summary>
        /// Passes the current company rows to the base helper so their tabbed views are refreshed
        /// along with this one.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            RefreshTabbedViews(_partners);
        }

        /// <summary>
        /// A new command is built on each read. Running it writes the visible rows, with the same
        /// columns summed in CalculateTotals plus name and status, to a CSV file chosen by the
        /// user.
        /// </summary>
        public ICommand ExportToCSVCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        CRCSV csv = new CRCSV();

                        // The list holds 39 headings, and each row below adds exactly 39 values in
                        // the same order, so inserting or moving a column means changing both
                        // lists together.
                        List<string> headings = new List<string>{ 
                            "Consultant",
                            "Consultant Status",
                            "Fields Mapped This Year",
                            "Demo Fields This Year",
                            SwatConstants.Periods.Labels.ThisSpringNewMappedAcres,
                            SwatConstants.Periods.Labels.ThisSpringNonBilledAcres,
                            SwatConstants.Periods.Labels.ThisSpringDemoAcres,
                            SwatConstants.Periods.Labels.ThisFallNewMappedAcres,
                            SwatConstants.Periods.Labels.ThisFallNonBilledAcres,
                            SwatConstants.Periods.Labels.ThisFallDemoAcres,
                            "This Year's New Mapped Acres",
                            "This Year's Non-Billed Acres",
                            "This Year's Demo Acres",
                            "Fields Mapped Last Year",
                            "Demo Fields Last Year",
                            SwatConstants.Periods.Labels.LastSpringNewMappedAcres,
                            SwatConstants.Periods.Labels.LastSpringNonBilledAcres,
                            SwatConstants.Periods.Labels.LastSpringDemoAcres,
                            SwatConstants.Periods.Labels.LastFallNewMappedAcres,
                            SwatConstants.Periods.Labels.LastFallNonBilledAcres,
                            SwatConstants.Periods.Labels.LastFallDemoAcres,
                            "Last Year's New Mapped Acres",
                            "Last Year's Non-Billed Acres",
                            "Last Year's Demo Acres",
                            SwatConstants.Periods.Labels.ThisYearSpringAnnualAcres,
                            SwatConstants.Periods.Labels.ThisYearFallAnnualAcres,
                            "Last Year's Annual Acres",
                            "This Year's Scouting Acres",
                            "Last Year's Scouting Acres",
                            "This Year's RX Files Made By Beldavio",
                            "This Year's RX Files Made By Partner",
                            "This Year's RX Files Total",
                            "Last Year's RX Files Made By Beldavio",
                            "Last Year's RX Files Made By Partner",
                            "Last Year's RX Files Total",
                            "This Year's SWAT CAM Acres",
                            "Last Year's SWAT CAM Acres",
                            "This Year's YPP Acres",
                            "Last Year's YPP Acres"
                        };

                        csv.AddHeadings(headings);

                        // Uses the same IsVisible test as CalculateTotals, so the exported rows
                        // match the rows whose values make up the totals shown on screen.
                        foreach (var fieldRow in Partners)
                        {
                            if (fieldRow.IsVisible)
                            {
                                List<String> values = new List<String>();
                                // The Consultant column takes the row's CompanyName, and
                                // Consultant Status takes its BillingTierName.
                                values.Add(fieldRow.CompanyName);
                                values.Add(fieldRow.BillingTierName);
                                // Numbers are converted with ToString, which uses the current
                                // culture's default format, so the decimal separator in the file
                                // follows the machine's settings.
                                values.Add(fieldRow.ThisYearFieldsMapped.ToString());
                                values.Add(fieldRow.ThisYearDemoCount.ToString());
                                values.Add(fieldRow.ThisSpringNewMappedAcres.ToString());
                                values.Add(fieldRow.ThisSpringNonBilledAcres.ToString());
                                values.Add(fieldRow.ThisSpringDemoAcres.ToString());
                                values.Add(fieldRow.ThisFallNewMappedAcres.ToString());
                                values.Add(fieldRow.ThisFallNonBilledAcres.ToString());
                                values.Add(fieldRow.ThisFallDemoAcres.ToString());
                                values.Add(fieldRow.ThisYearNewMappedAcres.ToString());
                                values.Add(fieldRow.ThisYearNonBilledAcres.ToString());
                                values.Add(fieldRow.ThisYearDemoAcres.ToString());
                                values.Add(fieldRow.LastYearFieldsMapped.ToString());
                                values.Add(fieldRow.LastYearDemoCount.ToString());
                                values.Add(fieldRow.LastSpringNewMappedAcres.ToString());
                                values.Add(fieldRow.LastSpringNonBilledAcres.ToString());
                                values.Add(fieldRow.LastSpringDemoAcres.ToString());
                                values.Add(fieldRow.LastFallNewMappedAcres.ToString());
                                values.Add(fieldRow.LastFallNonBilledAcres.ToString());
                                values.Add(fieldRow.LastFallDemoAcres.ToString());
                                values.Add(fieldRow.LastYearNewMappedAcres.ToString());
                                values.Add(fieldRow.LastYearNonBilledAcres.ToString());
                                values.Add(fieldRow.LastYearDemoAcres.ToString());
                                values.Add(fieldRow.ThisYearAnnualAcresSpring.ToString());
                                values.Add(fieldRow.ThisYearAnnualAcresFall.ToString());
                                values.Add(fieldRow.LastYearAnnualAcres.ToString());
                                values.Add(fieldRow.ThisYearScoutingAcres.ToString());
                                values.Add(fieldRow.LastYearScoutingAcres.ToString());
                                values.Add(fieldRow.ThisYearRxFilesMadeByBeldavio.ToString());
                                values.Add(fieldRow.ThisYearRxFilesMadeByPartner.ToString());
                                values.Add(fieldRow.ThisYearRxFilesTotal.ToString());
                                values.Add(fieldRow.LastYearRxFilesMadeByBeldavio.ToString());
                                values.Add(fieldRow.LastYearRxFilesMadeByPartner.ToString());
                                values.Add(fieldRow.LastYearRxFilesTotal.ToString());
                                // The two SWAT CAM Acres headings are filled from the ElnoRex acre
                                // values of the row.
                                values.Add(fieldRow.ThisYearElnoRexAcres.ToString());
                                values.Add(fieldRow.LastYearElnoRexAcres.ToString());
                                values.Add(fieldRow.ThisYearYppAcres.ToString());
                                values.Add(fieldRow.LastYearYppAcres.ToString());
                                csv.AddRow(values);
                            }
                        }

                        // The dialog is preset to the desktop folder with the default file name.
                        // The file is written only when ShowDialog returns true, so cancelling the
                        // dialog writes nothing.
                        SaveFileDialog fileDialog = new SaveFileDialog();
                        string fileName = "AllPartnersInvoicing.csv";
                        fileDialog.FileName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
                        if (fileDialog.ShowDialog() == true)
                        {
                            string filePath = fileDialog.FileName;
                            csv.Save(filePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message shows the whole exception text, and the exception is then
                        // rethrown, so it still travels on to whatever runs the command.
                        System.Windows.MessageBox.Show("Could Not export csv file " + ex);
                        throw;
                    }
                }
                );
            }
        }

        /// <summary>
        /// Created once on the first read via ??= and reused after that, unlike the export and
        /// refresh commands.
        /// </summary>
        ICommand _createInvoicesCommand;
        public ICommand CreateInvoicesCommand
        {
            get
            {
                return _createInvoicesCommand ??= new DelegateCommand(
                async () =>
                {
                    // Selects rows by IsEmpty, not IsVisible, so non-empty companies hidden by the
                    // search text are still included. The query is deferred and reads Partners
                    // only when the navigator enumerates it.
                    IEnumerable<CropRecordsPCL.Models.CompanySummary> companiesToShow =
                        Partners.Where(p => !p.IsEmpty).Select(partner =>
                            new CropRecordsPCL.Models.CompanySummary(
                                partner.CompanyID,
                                partner.CompanyName));

            
                    // Receives the current tabbed view along with the company ID and name pairs
                    // built above.
                    _createInvoicesTabNavigator.DisplayCreateBeldavioInvoicesSelection(
                        TabbedView,
                        companiesToShow);
                });
            }
        }

        /// <summary>
        /// Cached on first read like CreateInvoicesCommand. It passes the current tabbed view and a
        /// fixed true value to the past invoices navigator.
        /// </summary>
        ICommand _showPastInvoicesCommand;
        public ICommand ShowPastInvoicesCommand
        {
            get
            {
                return _showPastInvoicesCommand ??= new DelegateCommand(
                    () =>
                    {
                        _pastInvoicesTabNavigator.DisplayPastInvoices(TabbedView, true);
                    }
                );
            }
        }
    }
}

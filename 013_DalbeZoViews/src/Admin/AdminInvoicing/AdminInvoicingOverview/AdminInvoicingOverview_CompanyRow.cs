/*
 * Holds one company's invoicing figures for a row of the invoicing overview and decides whether
 * that row is shown. SetCompany copies each figure from a LivingReportCompany into fields. The
 * getters expose those figures, add spring and fall into year totals, and derive partner
 * prescription file counts from the totals. Visibility combines a text filter result with an
 * emptiness check: the row hides when it is filtered out, or when every figure is zero and empty
 * rows are hidden. NavigateCommand passes the company's ID, name and area unit to the consultant
 * invoicing tab navigator to open a detail tab.
 */
using DalbeZo.Views.Admin.AdminInvoicing.AdminConsultantInvoicing;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models.Reports.LivingReports;
using CropRecordsWPF;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminInvoicingOverview
{
    [SRDITransient]
    public class AdminInvoicingOverview_CompanyRow : ViewModelBase
    {
        /// <summary>
        /// Injected through the constructor and used only by NavigateCommand to open the consultant
        /// invoicing tab for this company.
        /// </summary>
        private readonly AdminConsultantInvoicing.AdminConsultantInvoicing_TabNavigator _adminConsultantInvoicingTabNavigator;
        private ClientDeviceUser _clientDeviceUser;


        /// <summary>
        /// Identity and per-season figures below are written only by SetCompany and exposed through
        /// read-only properties, so a view binding to them cannot change them.
        /// </summary>
        private Guid _companyID;
        private string _companyName;

        private int _thisYearFieldsMapped;
        private int _lastYearFieldsMapped;
        /// <summary>
        /// Spring and fall values are stored separately; the year-total properties further down add
        /// each pair on read.
        /// </summary>
        private double _thisSpringNewMappedAcres;
        private double _thisFallNewMappedAcres;
        private double _thisSpringNonBilledAcres;
        private double _thisFallNonBilledAcres;
        private double _thisSpringDemoAcres;
        private double _thisFallDemoAcres;
        private double _lastSpringNewMappedAcres;
        private double _lastFallNewMappedAcres;
        private double _lastSpringNonBilledAcres;
        private double _lastFallNonBilledAcres;
        private double _lastSpringDemoAcres;
        private double _lastFallDemoAcres;

        private int _thisYearDemoCount;
        private int _lastYearDemoCount;

        private double _thisYearAnnualAcresSpring;
        private double _thisYearAnnualAcresFall;
        private double _lastYearAnnualAcres;
        private double _thisYearScoutingAcres;
        private double _lastYearScoutingAcres;

        private int _thisYearRxFilesTotal;
        private int _lastYearRxFilesTotal;
        private int _thisYearRxFilesMadeByBeldavio;
        private int _lastYearRxFilesMadeByBeldavio;


        public Guid CompanyID { get { return _companyID; } }
        public string CompanyName { get { return _companyName; } }
        /// <summary>
        /// Unlike the figures, the area unit has a public setter; SetCompany fills it from the
        /// report row and NavigateCommand passes it on.
        /// </summary>
        public string AcresUnit { get; set; }


        public int ThisYearFieldsMapped { get { return _thisYearFieldsMapped; } }
        public int LastYearFieldsMapped { get { return _lastYearFieldsMapped; } }
        public double ThisSpringNewMappedAcres { get { return _thisSpringNewMappedAcres; } }
        public double ThisFallNewMappedAcres { get { return _thisFallNewMappedAcres; } }
        public double ThisSpringNonBilledAcres { get { return _thisSpringNonBilledAcres; } }
        public double ThisFallNonBilledAcres { get { return _thisFallNonBilledAcres; } }
        public double ThisSpringDemoAcres { get { return _thisSpringDemoAcres; } }
        public double ThisFallDemoAcres { get { return _thisFallDemoAcres; } }
        public double LastSpringNewMappedAcres { get { return _lastSpringNewMappedAcres; } }
        public double LastFallNewMappedAcres { get { return _lastFallNewMappedAcres; } }
        public double LastSpringNonBilledAcres { get { return _lastSpringNonBilledAcres; } }
        public double LastFallNonBilledAcres { get { return _lastFallNonBilledAcres; } }
        public double LastSpringDemoAcres { get { return _lastSpringDemoAcres; } }
        public double LastFallDemoAcres { get { return _lastFallDemoAcres; } }
        public int ThisYearDemoCount { get { return _thisYearDemoCount; } }
        public int LastYearDemoCount { get { return _lastYearDemoCount; } }

        /// <summary>
        /// Year totals are computed on every read rather than stored, e.g. 120.5 spring plus 80
        /// fall new mapped acres gives 200.5.
        /// </summary>
        public double ThisYearNewMappedAcres { get { return _thisSpringNewMappedAcres + _thisFallNewMappedAcres; } }
        public double ThisYearNonBilledAcres { get { return _thisSpringNonBilledAcres + _thisFallNonBilledAcres; } }
        public double ThisYearDemoAcres { get { return _thisSpringDemoAcres + _thisFallDemoAcres; } }
        public double LastYearNewMappedAcres { get { return _lastSpringNewMappedAcres + _lastFallNewMappedAcres; } }
        public double LastYearNonBilledAcres { get { return _lastSpringNonBilledAcres + _lastFallNonBilledAcres; } }
        public double LastYearDemoAcres { get { return _lastSpringDemoAcres + _lastFallDemoAcres; } }

        public double ThisYearAnnualAcresSpring { get { return _thisYearAnnualAcresSpring; } }
        public double ThisYearAnnualAcresFall { get { return _thisYearAnnualAcresFall; } }
        public double LastYearAnnualAcres { get { return _lastYearAnnualAcres; } }
        public double ThisYearScoutingAcres { get { return _thisYearScoutingAcres; } }
        public double LastYearScoutingAcres { get { return _lastYearScoutingAcres; } }

        public int ThisYearRxFilesTotal { get { return _thisYearRxFilesTotal; } }
        public int LastYearRxFilesTotal { get { return _lastYearRxFilesTotal; } }
        public int ThisYearRxFilesMadeByBeldavio { get { return _thisYearRxFilesMadeByBeldavio; } }
        public int LastYearRxFilesMadeByBeldavio { get { return _lastYearRxFilesMadeByBeldavio; } }
        /// <summary>
        /// Partner counts are derived, e.g. 40 total and 25 by Beldavio gives 15; this goes
        /// negative if the server's Beldavio count ever exceeds its total.
        /// </summary>
        public int ThisYearRxFilesMadeByPartner { get { return _thisYearRxFilesTotal - _thisYearRxFilesMadeByBeldavio; } }
        /// <summary>
        /// Same derivation for the previous year, e.g. 12 total and 12 made by the other group
        /// gives 0 partner files.
        /// </summary>
        public int LastYearRxFilesMadeByPartner { get { return _lastYearRxFilesTotal - _lastYearRxFilesMadeByBeldavio; } }

        /// <summary>
        /// These four area values are public auto-properties rather than backing fields, yet
        /// SetCompany still reads them back in its emptiness check after assigning them.
        /// </summary>
        public double ThisYearElnoRexAcres { get; set; }
        public double LastYearElnoRexAcres { get; set; }
        public double ThisYearYppAcres { get; set; }
        public double LastYearYppAcres { get; set; }


        public string BillingTierName { get; set; }


        private int NewMappedAcres { get { return _thisYearFieldsMapped + _lastYearFieldsMapped; } }
        private int NewAnnualAcres { get { return _thisYearFieldsMapped + _lastYearFieldsMapped; } }
        private int NewScoutedAcres { get { return _thisYearFieldsMapped + _lastYearFieldsMapped; } }

        /// <summary>
        /// All three visibility flags start true, so a row that is constructed but not yet given
        /// data by SetCompany counts as empty and is hidden.
        /// </summary>
        private bool _isVisibleThroughFilter = true;
        private bool _isEmpty = true;
        private bool _hideEmpty = true;


        /// <summary>
        /// Computed from the three flags with no backing field, which is why each flag's setter
        /// also raises IsVisible. For example, a row that matches the filter but has all figures
        /// zero is hidden while HideEmpty is true and shown once HideEmpty is set false.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                bool skipRow = _isEmpty && _hideEmpty;
                return _isVisibleThroughFilter && skipRow == false;
            }
        }

        public bool IsVisibleThroughFilter
        {
            get
            {
                return _isVisibleThroughFilter;
            }
            set
            {
                // Notifications fire only on an actual change, so repeated filtering with the same
                // result causes no rebinding.
                if (_isVisibleThroughFilter != value)
                {
                    _isVisibleThroughFilter = value;
                    RaisePropertyChanged(nameof(IsVisibleThroughFilter));
                    RaisePropertyChanged(nameof(IsVisible));
                }
            }
        }

        public bool IsEmpty
        {
            get
            {
                return _isEmpty;
            }
            set
            {
                // Same change guard as the filter flag; both IsEmpty and the computed IsVisible
                // are announced.
                if (_isEmpty != value)
                {
                    _isEmpty = value;
                    RaisePropertyChanged(nameof(IsEmpty));
                    RaisePropertyChanged(nameof(IsVisible));
                }
            }
        }

        public bool HideEmpty
        {
            get
            {
                return _hideEmpty;
            }
            set
            {
                // Toggling this flag only changes what is shown for rows whose IsEmpty is true;
                // non-empty rows are governed by the filter alone.
                if (_hideEmpty != value)
                {
                    _hideEmpty = value;
                    RaisePropertyChanged(nameof(HideEmpty));
                    RaisePropertyChanged(nameof(IsVisible));
                }
            }
        }


        /// <summary>
        /// Only the navigator is supplied here; every figure stays zero and the row stays hidden
        /// until SetCompany runs.
        /// </summary>
        public AdminInvoicingOverview_CompanyRow(AdminConsultantInvoicing.AdminConsultantInvoicing_TabNavigator adminConsultantInvoicingTabNavigator)
        {
            _adminConsultantInvoicingTabNavigator = adminConsultantInvoicingTabNavigator;
        }

        /// <summary>
        /// Copies every figure from the report row; the empty check must run after all fields,
        /// including the public ElnoRex and Ypp values, are assigned.
        /// </summary>
        public void SetCompany(ClientDeviceUser cdu, LivingReportCompany companyRow)
        {
            // Every value is assigned straight to a backing field or auto-property, so no
            // PropertyChanged is raised for any figure in this method.
            _clientDeviceUser = cdu;
            _companyID = companyRow.CompanyID;
            _companyName = companyRow.CompanyName;
            AcresUnit = companyRow.AcresUnit;

            _thisYearFieldsMapped = companyRow.ThisYearFieldsMapped;
            _lastYearFieldsMapped = companyRow.LastYearFieldsMapped;
            _thisYearAnnualAcresSpring = companyRow.ThisYearAnnualAcresSpring;
            _thisYearAnnualAcresFall = companyRow.ThisYearAnnualAcresFall;
            _lastYearAnnualAcres = companyRow.LastYearAnnualAcres;
            _thisYearScoutingAcres = companyRow.ThisYearScoutingAcres;
            _lastYearScoutingAcres = companyRow.LastYearScoutingAcres;
            _thisSpringNewMappedAcres = companyRow.ThisSpringNewMappedAcres;
            _thisFallNewMappedAcres = companyRow.ThisFallNewMappedAcres;
            _thisSpringNonBilledAcres = companyRow.ThisSpringNonBilledAcres;
            _thisFallNonBilledAcres = companyRow.ThisFallNonBilledAcres;
            _thisSpringDemoAcres = companyRow.ThisSpringDemoAcres;
            _thisFallDemoAcres = companyRow.ThisFallDemoAcres;
            _lastSpringNewMappedAcres = companyRow.LastSpringNewMappedAcres;
            _lastFallNewMappedAcres = companyRow.LastFallNewMappedAcres;
            _lastSpringNonBilledAcres = companyRow.LastSpringNonBilledAcres;
            _lastFallNonBilledAcres = companyRow.LastFallNonBilledAcres;
            _lastSpringDemoAcres = companyRow.LastSpringDemoAcres;
            _lastFallDemoAcres = companyRow.LastFallDemoAcres;
            _thisYearDemoCount = companyRow.ThisYearDemoCount;
            _lastYearDemoCount = companyRow.LastYearDemoCount;

            _thisYearRxFilesTotal = companyRow.ThisYearRxFilesTotal;
            _lastYearRxFilesTotal = companyRow.LastYearRxFilesTotal;
            _thisYearRxFilesMadeByBeldavio = companyRow.ThisYearRxFilesMadeByBeldavio;
            _lastYearRxFilesMadeByBeldavio = companyRow.LastYearRxFilesMadeByBeldavio;

            ThisYearElnoRexAcres = companyRow.ThisYearElnoRexAcres;
            LastYearElnoRexAcres = companyRow.LastYearElnoRexAcres;
            ThisYearYppAcres = companyRow.ThisYearYppAcres;
            LastYearYppAcres = companyRow.LastYearYppAcres;

            BillingTierName = companyRow.BillingTierName;

            // Assigned directly rather than through IsEmpty, so neither IsEmpty nor IsVisible is
            // announced by this call. Doubles are compared with exact zero, so any nonzero amount,
            // however small, makes the row non-empty; the name, area unit and billing tier play no
            // part.
            _isEmpty = (
                _thisYearFieldsMapped == 0 &&
                _lastYearFieldsMapped == 0 &&
                _thisYearAnnualAcresSpring == 0 &&
                _thisYearAnnualAcresFall == 0 &&
                _lastYearAnnualAcres == 0 &&
                _thisYearScoutingAcres == 0 &&
                _lastYearScoutingAcres == 0 &&
                _thisSpringNewMappedAcres == 0 &&
                _thisFallNewMappedAcres == 0 &&
                _thisSpringNonBilledAcres == 0 &&
                _thisFallNonBilledAcres == 0 &&
                _thisSpringDemoAcres == 0 &&
                _thisFallDemoAcres == 0 &&
                _lastSpringNewMappedAcres == 0 &&
                _lastFallNewMappedAcres == 0 &&
                _lastSpringNonBilledAcres == 0 &&
                _lastFallNonBilledAcres == 0 &&
                _lastSpringDemoAcres == 0 &&
                _lastFallDemoAcres == 0 &&
                _thisYearDemoCount == 0 &&
                _lastYearDemoCount == 0 &&
                _thisYearRxFilesTotal == 0 &&
                _lastYearRxFilesTotal == 0 &&
                _thisYearRxFilesMadeByBeldavio == 0 &&
                _lastYearRxFilesMadeByBeldavio == 0 &&
                ThisYearElnoRexAcres == 0 &&
                LastYearElnoRexAcres == 0 &&
                ThisYearYppAcres == 0 &&
                LastYearYppAcres == 0);
        }

        public void Filter(string searchtext)
        {
            // Goes through the property setter, so IsVisible is announced only when the match
            // result differs from the current one.
            IsVisibleThroughFilter = CropRecordsPCL.Helper.StringSearch.LooseCompare(_companyName, searchtext);
        }



        /// <summary>
        /// Each read builds a new command. It opens the tab on the TabbedView property, which this
        /// class never assigns, and passes this row's company ID, name and area unit.
        /// </summary>
        public ICommand NavigateCommand
        {
            get
            {
                return new DelegateCommand(() => {
                    _adminConsultantInvoicingTabNavigator.DisplayAdminConsultantInvoicing(TabbedView, _companyID, _companyName, AcresUnit);
                });
            }
        }
    }
}

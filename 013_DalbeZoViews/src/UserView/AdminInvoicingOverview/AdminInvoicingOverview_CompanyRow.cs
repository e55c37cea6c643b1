/*
 * Holds one company's row in the invoicing overview. SetCompany copies this-year and last-year
 * figures from a LivingReportCompany into private fields exposed read-only, and year totals and
 * partner Rx counts are derived on each read. Visibility combines two independent conditions: a
 * search match set by Filter, and an emptiness flag whose effect HideEmpty can switch off. Every
 * setter that changes one of these also announces IsVisible so bound views refresh.
 * NavigateCommand hands the company's ID, name and acres unit to the consultant-invoicing
 * navigator to open or focus that company's tab.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminInvoicingOverview
{
    [CropRecordsPCL.SRDITransient]
    public class AdminInvoicingOverview_CompanyRow : ViewModelBase
    {
        /// <summary>
        /// Navigator used by NavigateCommand; it is the only dependency taken through the
        /// constructor.
        /// </summary>
        readonly AdminConsultantInvoicing_TabNavigator _adminConsultantInvoicingTabNavigator;
        ClientDeviceUser _clientDeviceUser;

        private Guid _companyID;
        public Guid CompanyID { get => _companyID; }
        private string _companyName;
        public string CompanyName { get => _companyName; }
        public string AcresUnit { get; set; }
        private int _thisYearFieldsMapped;
        public int ThisYearFieldsMapped { get => _thisYearFieldsMapped; }
        private int _lastYearFieldsMapped;
        public int LastYearFieldsMapped { get => _lastYearFieldsMapped; }
        private double _thisSpringNewMappedAcres;
        public double ThisSpringNewMappedAcres { get => _thisSpringNewMappedAcres; }
        private double _thisFallNewMappedAcres;
        public double ThisFallNewMappedAcres { get => _thisFallNewMappedAcres; }
        private double _thisSpringNonBilledAcres;
        public double ThisSpringNonBilledAcres { get => _thisSpringNonBilledAcres; }
        private double _thisFallNonBilledAcres;
        public double ThisFallNonBilledAcres { get => _thisFallNonBilledAcres; }
        private double _thisSpringDemoAcres;
        public double ThisSpringDemoAcres { get => _thisSpringDemoAcres; }
        private double _thisFallDemoAcres;
        public double ThisFallDemoAcres { get => _thisFallDemoAcres; }
        private double _lastSpringNewMappedAcres;
        public double LastSpringNewMappedAcres { get => _lastSpringNewMappedAcres; }
        private double _lastFallNewMappedAcres;
        public double LastFallNewMappedAcres { get => _lastFallNewMappedAcres; }
        private double _lastSpringNonBilledAcres;
        public double LastSpringNonBilledAcres { get => _lastSpringNonBilledAcres; }
        private double _lastFallNonBilledAcres;
        public double LastFallNonBilledAcres { get => _lastFallNonBilledAcres; }
        private double _lastSpringDemoAcres;
        public double LastSpringDemoAcres { get => _lastSpringDemoAcres; }
        private double _lastFallDemoAcres;
        public double LastFallDemoAcres { get => _lastFallDemoAcres; }
        private int _thisYearDemoCount;
        public int ThisYearDemoCount { get => _thisYearDemoCount; }
        private int _lastYearDemoCount;
        public int LastYearDemoCount { get => _lastYearDemoCount; }
        /// <summary>
        /// Year totals are summed from the spring and fall fields on every read, e.g. 120.5 spring
        /// and 80 fall give 200.5; they raise no change notifications of their own.
        /// </summary>
        public double ThisYearNewMappedAcres { get => _thisSpringNewMappedAcres + _thisFallNewMappedAcres; }
        public double ThisYearNonBilledAcres { get => _thisSpringNonBilledAcres + _thisFallNonBilledAcres; }
        public double ThisYearDemoAcres { get => _thisSpringDemoAcres + _thisFallDemoAcres; }
        public double LastYearNewMappedAcres { get => _lastSpringNewMappedAcres + _lastFallNewMappedAcres; }
        public double LastYearNonBilledAcres { get => _lastSpringNonBilledAcres + _lastFallNonBilledAcres; }
        public double LastYearDemoAcres { get => _lastSpringDemoAcres + _lastFallDemoAcres; }

        /// <summary>
        /// This year's annual acres arrive split into spring and fall, while last year's arrive as
        /// one figure, and there is no combined this-year annual property.
        /// </summary>
        private double _thisYearAnnualAcresSpring;
        public double ThisYearAnnualAcresSpring { get => _thisYearAnnualAcresSpring; }
        private double _thisYearAnnualAcresFall;
        public double ThisYearAnnualAcresFall { get => _thisYearAnnualAcresFall; }
        private double _lastYearAnnualAcres;
        public double LastYearAnnualAcres { get => _lastYearAnnualAcres; }
        private double _thisYearScoutingAcres;
        public double ThisYearScoutingAcres { get => _thisYearScoutingAcres; }
        private double _lastYearScoutingAcres;
        public double LastYearScoutingAcres { get => _lastYearScoutingAcres; }
        private int _thisYearRxFilesTotal;
        public int ThisYearRxFilesTotal { get => _thisYearRxFilesTotal; }
        private int _lastYearRxFilesTotal;
        public int LastYearRxFilesTotal { get => _lastYearRxFilesTotal; }
        private int _thisYearRxFilesMadeByBeldavio;
        public int ThisYearRxFilesMadeByBeldavio { get => _thisYearRxFilesMadeByBeldavio; }
        private int _lastYearRxFilesMadeByBeldavio;
        public int LastYearRxFilesMadeByBeldavio { get => _lastYearRxFilesMadeByBeldavio; }

        /// <summary>
        /// Partner files are the total minus those made by Beldavio, e.g. 40 total and 15 Beldavio
        /// give 25; the result is negative if the Beldavio count exceeds the total.
        /// </summary>
        public int ThisYearRxFilesMadeByPartner
        {
            get => _thisYearRxFilesTotal - _thisYearRxFilesMadeByBeldavio;
        }
        public int LastYearRxFilesMadeByPartner
        {
            get => _lastYearRxFilesTotal - _lastYearRxFilesMadeByBeldavio;
        }

        /// <summary>
        /// These four values and BillingTierName have public setters, but IsEmpty is computed only
        /// in SetCompany, so changing an acreage afterwards leaves IsEmpty and IsVisible as they
        /// were.
        /// </summary>
        public double ThisYearElnoRexAcres { get; set; }
        public double LastYearElnoRexAcres { get; set; }

        public double ThisYearYppAcres { get; set; }
        public double LastYearYppAcres { get; set; }

        public string BillingTierName { get; set; }

        /// <summary>
        /// All three private properties return the same value, the sum of this-year and last-year
        /// mapped field counts, e.g. 4 and 6 give 10.
        /// </summary>
        int NewMappedAcres => _thisYearFieldsMapped + _lastYearFieldsMapped;
        int NewAnnualAcres => _thisYearFieldsMapped + _lastYearFieldsMapped;
        int NewScoutedAcres => _thisYearFieldsMapped + _lastYearFieldsMapped;

        /// <summary>
        /// All three flags start true, so a new row is hidden as empty until SetCompany finds a
        /// nonzero figure or HideEmpty is turned off.
        /// </summary>
        bool _isVisibleThroughFilter = true;
        bool _isEmpty = true;
        bool _hideEmpty = true;

        /// <summary>
        /// True only when the search matches and the row is not an empty one being hidden: match,
        /// empty and hide on gives false; match, empty and hide off gives true; no match gives
        /// false whatever the other two are.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                bool isEmptyButHidden = _isEmpty && _hideEmpty;
                return _isVisibleThroughFilter && !isEmptyButHidden;
            }
        }

        /// <summary>
        /// Each of these three setters returns early when the value is unchanged, and otherwise
        /// raises both its own name and IsVisible, because IsVisible has no backing field and no
        /// setter that could notify.
        /// </summary>
        public bool IsVisibleThroughFilter
        {
            get => _isVisibleThroughFilter;
            set
            {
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
            get => _isEmpty;
            set
            {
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
            get => _hideEmpty;
            set
            {
                if (_hideEmpty != value)
                {
                    _hideEmpty = value;
                    RaisePropertyChanged(nameof(HideEmpty));
                    RaisePropertyChanged(nameof(IsVisible));
                }
            }
        }

        /// <summary>
        /// Company data and the device user arrive later through SetCompany; until then every
        /// figure reads as zero and CompanyName as null.
        /// </summary>
        public AdminInvoicingOverview_CompanyRow(AdminConsultantInvoicing_TabNavigator adminConsultantInvoicingTabNavigator)
        {
            _adminConsultantInvoicingTabNavigator = adminConsultantInvoicingTabNavigator;
        }

        /// <summary>
        /// Overwrites every figure from the report row but writes _isEmpty directly, so no change
        /// notification is raised and an already bound row keeps its old IsEmpty and IsVisible
        /// values. A null companyRow throws at its first member read.
        /// </summary>
        public void SetCompany(ClientDeviceUser cdu, CropRecordsPCL.Models.Reports.LivingReports.LivingReportCompany companyRow)
        {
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

            // Empty means every stored count and acreage is exactly zero; name, acres unit and
            // billing tier are ignored. The comparisons are exact, so 0.001 acres already makes
            // the row non-empty. Derived totals need no check because they are built from these
            // same fields.
            _isEmpty = _thisYearFieldsMapped == 0 && _lastYearFieldsMapped == 0
                && _thisYearAnnualAcresSpring == 0 && _thisYearAnnualAcresFall == 0 && _lastYearAnnualAcres == 0
                && _thisYearScoutingAcres == 0 && _lastYearScoutingAcres == 0
                && _thisSpringNewMappedAcres == 0 && _thisFallNewMappedAcres == 0
                && _thisSpringNonBilledAcres == 0 && _thisFallNonBilledAcres == 0
                && _thisSpringDemoAcres == 0 && _thisFallDemoAcres == 0
                && _lastSpringNewMappedAcres == 0 && _lastFallNewMappedAcres == 0
                && _lastSpringNonBilledAcres == 0 && _lastFallNonBilledAcres == 0
                && _lastSpringDemoAcres == 0 && _lastFallDemoAcres == 0
                && _thisYearDemoCount == 0 && _lastYearDemoCount == 0
                && _thisYearRxFilesTotal == 0 && _lastYearRxFilesTotal == 0
                && _thisYearRxFilesMadeByBeldavio == 0 && _lastYearRxFilesMadeByBeldavio == 0
                && ThisYearElnoRexAcres == 0 && LastYearElnoRexAcres == 0
                && ThisYearYppAcres == 0 && LastYearYppAcres == 0;
        }

        /// <summary>
        /// The LooseCompare result goes through the IsVisibleThroughFilter setter, so views are
        /// notified only when the match state actually flips.
        /// </summary>
        public void Filter(string searchtext)
        {
            IsVisibleThroughFilter = CropRecordsPCL.Helper.StringSearch.LooseCompare(_companyName, searchtext);
        }

        /// <summary>
        /// A new DelegateCommand is built on every read of this property. Its action reads
        /// TabbedView, which this class does not declare, and the company fields as they stand when
        /// the command runs, so SetCompany and the tabbed view must be in place first.
        /// </summary>
        public ICommand NavigateCommand => new CropRecordsWPF.DelegateCommand( () =>
        {
            _adminConsultantInvoicingTabNavigator.DisplayAdminConsultantInvoicing(TabbedView, _companyID, _companyName, AcresUnit);
        });

    }
}

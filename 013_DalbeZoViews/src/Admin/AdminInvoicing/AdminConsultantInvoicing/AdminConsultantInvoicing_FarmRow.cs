/*
 * Holds one farm's invoicing figures, copied from a living-report farm row, for display and
 * filtering in a list. SetFarm must run before any value means anything: it copies every field,
 * keeps the navigation target and works out whether the farm has any billable activity at all.
 * Read-only properties expose the copied values, and a few of them add the spring and fall figures
 * together. IsVisible combines the search-filter result with the hide-empty option, and each
 * flag's setter also raises a change for IsVisible. NavigateCommand passes the farm's identity to
 * the navigation object given to SetFarm.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.Reports.LivingReports;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using NodaTime;
using NodaTime.Extensions;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DalbeZo.Views.UserView.AdminConsultantInvoicing;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminConsultantInvoicing
{
    public class AdminConsultantInvoicing_FarmRow : ViewModelBase
    {
        /// <summary>
        /// Until SetFarm runs, every figure is zero and _isEmpty starts true, so a bare row is
        /// hidden while HideEmpty keeps its default of true.
        /// </summary>
        public AdminConsultantInvoicing_FarmRow() { }
        /// <summary>
        /// Writes backing fields directly and raises no property changes, so bindings made before
        /// this call will not refresh on their own.
        /// </summary>
        public void SetFarm(IAdminConsultantInvoicing_FarmNavigation farmNavigation, ClientDeviceUser cdu, Guid companyID, LivingReportFarm farmRow)
        {            
            _clientDeviceUser = cdu;
            _companyID = companyID;
            _farmID = farmRow.FarmID;
            _farmName = farmRow.FarmName;
            AcresUnit = farmRow.AcresUnit;
            _growerID = farmRow.GrowerID;
            _growerName = farmRow.GrowerName;
            _fieldsMapped = farmRow.FieldsMapped;
            _demoCount = farmRow.DemoCount;
            _gpsArea = farmRow.GPSArea;
            _scoutingAcres = farmRow.ScoutingAcres;
            _annualSwatArea = farmRow.AnnualSwatArea;
            _springSwatMapArea = farmRow.SpringSwatMapArea;
            _springNonBilledArea = farmRow.SpringNonBilledArea;
            _springDemoArea = farmRow.SpringDemoArea;
            _fallSwatMapArea = farmRow.FallSwatMapArea;
            _fallNonBilledArea = farmRow.FallNonBilledArea;
            _fallDemoArea = farmRow.FallDemoArea;
            _RXFilesMadeByBeldavio = farmRow.RXFilesMadeByBeldavio;
            _RXFilesMadeByPartner = farmRow.RXFilesMadeByPartner;
            _RXFilesTotal = farmRow.RXFilesTotal;
            _farmNavigation = farmNavigation;

            _salesRegion = farmRow.SalesRegion;
            _Country = farmRow.Country;
            _StateOrProvince = farmRow.StateOrProvince;
            _consultant1 = farmRow.Consultant1;

            FieldsSoilTested = farmRow.FieldsSoilTested;
            ElnoRexArea = farmRow.ElnoRexArea;
            YppArea = farmRow.YppArea;
            BillingTierName = farmRow.BillingTierName;

            // The farm counts as empty only when every count and area listed here is zero. GPSArea
            // is not checked, so a farm with a GPS area of 120 and zeros everywhere else is still
            // empty. The flag is set without raising IsVisible.
            _isEmpty = _fieldsMapped == 0 && _demoCount ==0 && _scoutingAcres == 0 && _annualSwatArea == 0 && _springSwatMapArea == 0 && _springNonBilledArea == 0 && _springDemoArea == 0 && _fallSwatMapArea == 0 && _fallNonBilledArea == 0 && _fallDemoArea == 0 && _RXFilesMadeByBeldavio == 0 && _RXFilesMadeByPartner == 0 && FieldsSoilTested == 0 && ElnoRexArea == 0 && YppArea == 0 && _RXFilesTotal == 0;
        }

        /// <summary>
        /// Each read builds a new command. Running it does nothing when no navigation object was
        /// supplied.
        /// </summary>
        public ICommand NavigateCommand{get{
            return new DelegateCommand(()=>{
                if(_farmNavigation != null){
                   _farmNavigation.NavigateToFarm(_farmID,_farmName,AcresUnit,_growerID);
                }
            });
        }}
       
        public Guid FarmID {get{return _farmID;}}
        public string FarmName {get{return _farmName;}}
        public Guid GrowerID{get{return _growerID;}}
        public string GrowerName{get{return _growerName;}}
        /// <summary>
        /// This is the text that Filter matches against, for example grower "GrowerA" and farm
        /// "FarmB" give "GrowerA / FarmB".
        /// </summary>
        public string GrowerAndFarmName{get{return _growerName + " / " + _farmName;}}
        public double GPSArea{get{return _gpsArea;}}
        public int FieldsMapped{get{return _fieldsMapped;}}
        public int DemoCount{get{return _demoCount;}}
        public double SpringSwatMapArea{get{return _springSwatMapArea;}}
        public double SpringNonBilledArea{get{return _springNonBilledArea;}}
        public double SpringDemoArea{get{return _springDemoArea;}}
        public double FallSwatMapArea{get{return _fallSwatMapArea;}}
        public double FallNonBilledArea{get{return _fallNonBilledArea;}}
        public double FallDemoArea{get{return _fallDemoArea;}}
        /// <summary>
        /// Sums the spring and fall values, so spring 40.5 with fall 10 gives 50.5. The two totals
        /// below work the same way.
        /// </summary>
        public double NewSwatMapArea{get{return _springSwatMapArea+_fallSwatMapArea;}}
        public double TotalNonBilledArea{get{return _springNonBilledArea+_fallNonBilledArea;}}
        public double TotalDemoArea{get{return _springDemoArea + _fallDemoArea;}}
        public double AnnualSwatArea{get{return _annualSwatArea;}}
        public double ScoutingAcres{get{return _scoutingAcres;}}
        public int RXFilesMadeByBeldavio{get{return _RXFilesMadeByBeldavio;}}
        public int RXFilesMadeByPartner{get{return _RXFilesMadeByPartner;}}
        public int RXFilesTotal{get{return _RXFilesTotal;}}
        public string SalesRegion{get{return _salesRegion;}}
        public string Country{get{return _Country;}}
        public string StateOrProvince{get{return _StateOrProvince;}}
        public string Consultant1{get{return _consultant1;}}

        private int NewMappedAcres{get{return _fieldsMapped;}}
        private double NewAnnualAcres{get{return _annualSwatArea;}}
        private double NewScoutedAcres{get{return _scoutingAcres;}}

        /// <summary>
        /// Filled in SetFarm and included in the empty test. Assigning them later does not
        /// recompute IsEmpty and raises no change events.
        /// </summary>
        public int FieldsSoilTested { get; set; }
        public double ElnoRexArea { get; set; }
        public double YppArea { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null. SetFarm overwrites it, and NavigateCommand
        /// passes it on.
        /// </summary>
        public string AcresUnit { get; set; } = string.Empty;
        public string BillingTierName { get; set; }

        /// <summary>
        /// A row shows when the filter matches and it is not both empty and hidden. For example, a
        /// matching empty row is visible only when HideEmpty is false.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                bool hide = _isEmpty && _hideEmpty;
                return _isVisibleThroughFilter && !hide;
            }
        }

        /// <summary>
        /// The setter raises events only on a real change, and it also raises IsVisible because
        /// that value is derived from this flag.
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
                if(_isEmpty != value)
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
                if(_hideEmpty != value)
                {
                    _hideEmpty = value;
                    RaisePropertyChanged(nameof(HideEmpty));
                    RaisePropertyChanged(nameof(IsVisible));
                }
            }
        }

        /// <summary>
        /// Only the combined grower and farm text is searched. The result goes through the property
        /// setter, so IsVisible updates in the UI.
        /// </summary>
        public void Filter(string searchtext)
        {
            IsVisibleThroughFilter = CropRecordsPCL.Helper.StringSearch.LooseCompare(GrowerAndFarmName, searchtext);
        }


        /// <summary>
        /// By default a row passes the filter, counts as empty and hides empties, so the empty
        /// state from SetFarm decides the first display.
        /// </summary>
        private bool _isVisibleThroughFilter = true;
        private bool _isEmpty = true;
        private bool _hideEmpty = true;

        private ClientDeviceUser _clientDeviceUser;
        private Guid _companyID;
        private Guid _farmID;
        private string _farmName;
        private Guid _growerID;
        private string _growerName;
        private double _gpsArea;
        private int _fieldsMapped;
        private int _demoCount;
        private double _springSwatMapArea;
        private double _springNonBilledArea;
        private double _springDemoArea;
        private double _fallSwatMapArea;
        private double _fallNonBilledArea;
        private double _fallDemoArea;
        private double _annualSwatArea;
        private double _scoutingAcres;
        private int _RXFilesMadeByBeldavio;
        private int _RXFilesMadeByPartner;
        private int _RXFilesTotal;

        private string _salesRegion;
        private string _Country;
        private string _StateOrProvince;
        private string _consultant1;
        private IAdminConsultantInvoicing_FarmNavigation _farmNavigation;
    }
}

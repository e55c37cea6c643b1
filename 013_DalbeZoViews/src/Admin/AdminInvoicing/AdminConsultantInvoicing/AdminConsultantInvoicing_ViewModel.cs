/*
 * Shows a per-farm invoicing summary for one company over a chosen month range, and sends the user
 * on to invoice creation, past invoices, company invoice settings or a single farm's invoicing.
 * SetApp must run first. It stores the company, resets the period to the current month, fills the
 * year list and triggers the first load. LoadFarms fetches the farms for the period from the
 * server and wraps each in a row. It then filters the rows by the search text, rebuilds
 * VisibleFarms and sums the totals over visible rows only. Changing a month or year setter checks
 * the range, recomputes StartDate and EndDate, and reloads the farms.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.Admin.AdminInvoicing.AdminFarmInvoicing;
using DalbeZo.Views.Invoices;
using DalbeZo.Views.Invoices.CreateInvoices;
using DalbeZo.Views.Invoices.InvoiceCompanySettings;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.BillingTiersRequests;
using CropRecordsWPF;
using Microsoft.Win32;
using static CropRecordsPCL.ServerConnection.GetLivingReportFarmsRequest;
using DalbeZo.Views.UserView.AdminConsultantInvoicing;
using RenraTec.CSV;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminConsultantInvoicing
{
    /// <summary>
    /// The view model for the consultant invoicing screen, and also the navigation target each farm
    /// row uses to open that farm's invoicing tab.
    /// </summary>
    [SRDITransient, SuppressMessage("Major Code Smell", "S2696:Instance members should not write to \"static\" fields", Justification = "This issue affects more than just PMD's. It also occurs with VS code" )]
    public class AdminConsultantInvoicing_ViewModel : ViewModelBase, IAdminConsultantInvoicing_FarmNavigation
    {
        public string AcresUnit { get; set; }
        /// <summary>
        /// Reading this before SetApp has given AcresUnit a value throws, because the unit is
        /// lower-cased before the heading lookup.
        /// </summary>
        public string AcresUnitDisplay => AcresConverter.AcresUnitHeading(AcresUnit.ToLower());

        /// <summary>
        /// Each navigator opens a further tab inside this view's TabbedView; the farm, settings,
        /// create and past-invoice screens are all reached through them.
        /// </summary>
        private readonly CreateInvoices_TabNavigator _createInvoicesTabNavigator;
        private readonly PastInvoices_TabNavigator _pastInvoicesTabNavigator;

        private double _annualSwatAreaTotal;
        private readonly AdminFarmInvoicing_TabNavigator _adminFarmInvoicingTabNavigator;

        private ClientDeviceUser _clientDeviceUser;
        private bool _showEditCompanySettings;

        /// <summary>
        /// Starts as today's date but is replaced by DateTime.Now in SetApp, whose year then
        /// anchors the year list.
        /// </summary>
        private DateTime _currentDateTime = DateTime.Today;
        private Guid _companyID;
        public string _companyName;
        /// <summary>
        /// The master list of every row from the last load, including hidden ones; the CSV export,
        /// the invoice command and the totals all read from it.
        /// </summary>
        private BindingList<AdminConsultantInvoicing_FarmRow> _farms = new BindingList<AdminConsultantInvoicing_FarmRow>();
        /// <summary>
        /// Instance initializers can read _srcMonths, declared further down, because static fields
        /// are set up before any instance is built.
        /// </summary>
        private List<string> _lblMonths = _srcMonths.Select(x => x.Item1).ToList();
        /// <summary>
        /// Skip(1) drops "All Months", so the end-month choices are January to December only.
        /// </summary>
        private List<string> _lblEndMonths = _srcMonths.Select(x => x.Item1).Skip(1).ToList();
        /// <summary>
        /// Month numbers are 1 to 12, or 0 for "All Months"; the selection starts at the current
        /// month and year.
        /// </summary>
        private int _selectedStartMonth = DateTime.Now.Month;
        private int _selectedEndMonth = DateTime.Now.Month;
        /// <summary>
        /// Holds the subset of _farms whose IsVisible is true, in the same order; it is refilled
        /// only by RebuildVisibleFarms.
        /// </summary>
        public ObservableCollection<AdminConsultantInvoicing_FarmRow> VisibleFarms { get; } = [];

        private int _selectedStartYear = DateTime.Now.Year;
        private int _selectedEndYear = DateTime.Now.Year;

        private List<int> _years = [];
        /// <summary>
        /// Starts true. The value is pushed into every existing row only when the property changes,
        /// not when rows are created.
        /// </summary>
        private bool _hideEmptyFarms = true;
        private DateTime _endDate;
        private double _fallNonBilledAreaTotal;
        private double _fallSwatMapAreaTotal;
        private double _fallDemoAreaTotal;
        private int _fieldsMappedTotal;
        private int _demoCountTotal;
        private double _gpsAreaTotal;
        private bool _isLoading;
        private double _newSwatMapAreaTotal;
        private int _rxFilesMadeByBeldavioTotal;
        private int _rxFilesMadeByPartnerTotal;
        private int _rxFilesTotal;
        private double _scoutingAcresTotal;
        private string _searchText;
        private MELLAREXServerConnection _serverConnection;
        private double _springNonBilledAreaTotal;
        private double _springSwatMapAreaTotal;
        private double _springDemoAreaTotal;
        private DateTime _startDate;
        private double _totalNonBilledAreaTotal;
        private double _totalDemoAreaTotal;
        private bool _endDateVisible = true; // The EndDate is only visible in the UI when selecting months

        /// <summary>
        /// The month list, indexed by name and number. The Convert methods translate between the
        /// name the UI binds and the number the date logic uses.
        /// </summary>
        private static readonly List<(string Month, int MonthNum)> _srcMonths =
        [
            ("All Months", 0),
            ("January", 1),
            ("February", 2),
            ("March", 3),
            ("April", 4),
            ("May", 5),
            ("June", 6),
            ("July", 7),
            ("August", 8),
            ("September", 9),
            ("October", 10),
            ("November", 11),
            ("December", 12)
        ];

        /// <summary>
        /// Set once from the user's administrator flag in the constructor; presumably it controls
        /// whether the settings action is offered.
        /// </summary>
        public bool ShowEditCompanySettings
        {
            get => _showEditCompanySettings;
            set
            {
                _showEditCompanySettings = value;
                RaisePropertyChanged(nameof(ShowEditCompanySettings));
            }
        }

        /// <summary>
        /// True as soon as any loaded row has a non-empty billing tier name; it is re-announced
        /// after each load because it depends on Farms.
        /// </summary>
        public bool ShowBillingTiers => Farms.Any(x => !string.IsNullOrEmpty(x.BillingTierName));

        /// <summary>
        /// Replaced with a new list by FetchBillingTiers at the end of every load, and set to null
        /// on Dispose.
        /// </summary>
        public BindingList<BillingTierDto> BillingTiers { get; set; }

        private string _salesRegion;
        private string _Country;
        private string _StateOrProvince;
        private int _fieldsSoilTestedTotal;
        private double _elnoRexAreaTotal;
        private double _yppAreaTotal;
        private string _consultant1;

        /// <summary>
        /// Only stores the dependencies and sets defaults; no company is known yet, so nothing
        /// loads until SetApp is called.
        /// </summary>
        public AdminConsultantInvoicing_ViewModel(
            AdminFarmInvoicing_TabNavigator adminFarmInvoicingTabNavigator,
            MELLAREXServerConnection serverConnection,
            ClientDeviceUser clientDeviceUser,
            InvoiceCompanySettings_TabNavigator invoiceCompanySettingsTabNavigator,
            CreateInvoices_TabNavigator createInvoicesTabNavigator,
            PastInvoices_TabNavigator pastInvoicesTabNavigator
        )
        {
            _createInvoicesTabNavigator = createInvoicesTabNavigator;
            _pastInvoicesTabNavigator = pastInvoicesTabNavigator;

            _adminFarmInvoicingTabNavigator = adminFarmInvoicingTabNavigator;
            _invoiceCompanySettings_TabNavigator = invoiceCompanySettingsTabNavigator;

            _serverConnection = serverConnection;
            _clientDeviceUser = clientDeviceUser;
            ShowEditCompanySettings = clientDeviceUser.IsAdministrator;
            HeaderText = "Invoicing Tool";
        }

        /// <summary>
        /// Replacing the list raises a change for Farms but does not rebuild VisibleFarms or
        /// recalculate the totals.
        /// </summary>
        public BindingList<AdminConsultantInvoicing_FarmRow> Farms
        {
            get => _farms;
            set
            {
                _farms = value;
                RaisePropertyChanged(nameof(Farms));
            }
        }

        /// <summary>
        /// Rebuilds the VisibleFarms collection from the master Farms list.
        /// Call this after filtering or after HideEmpty changes.
        /// </summary>
        private void RebuildVisibleFarms()
        {
            // Clears the collection and re-adds the visible rows one by one, so each row stays the
            // same instance as in _farms.
            VisibleFarms.Clear();
            foreach (var farm in _farms)
            {
                if (farm.IsVisible)
                {
                    VisibleFarms.Add(farm);
                }
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                // The equality check means setting the same text again does no filtering;
                // ClearSearchText therefore has no effect when the text is already empty.
                if (_searchText != value)
                {
                    _searchText = value;
                    RaisePropertyChanged(nameof(SearchText));
                    // Re-filters the rows already loaded, rebuilds VisibleFarms and recalculates
                    // the totals without going back to the server.
                    FilterFarms();
                }
            }
        }

        public bool HideEmptyFarms
        {
            get => _hideEmptyFarms;
            set
            {
                if (_hideEmptyFarms != value)
                {
                    _hideEmptyFarms = value;
                    RaisePropertyChanged(nameof(HideEmptyFarms));

                    // Every row gets the flag, hidden or not, so rows that the search shows later
                    // follow the same empty-farm rule.
                    foreach (var farm in _farms)
                    {
                        farm.HideEmpty = _hideEmptyFarms;
                    }

                    // Only VisibleFarms is rebuilt here; the totals keep the values from the last
                    // CalculateTotals call.
                    RebuildVisibleFarms();
                }
            }
        }

        /// <summary>
        /// StartDate and EndDate are written by ChangeStartEndDates; setting them directly does not
        /// reload, but LoadFarms and NavigateToFarm use whatever values they hold.
        /// </summary>
        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                if (_startDate != value)
                {
                    _startDate = value;
                    RaisePropertyChanged(nameof(StartDate));
                }
            }
        }

        public DateTime EndDate
        {
            get => _endDate;
            set
            {
                if (_endDate != value)
                {
                    _endDate = value;
                    RaisePropertyChanged(nameof(EndDate));
                }
            }
        }


        /// <summary>
        /// There is no equality check, so setting any year runs the validation, which ends in
        /// ChangeStartEndDates and a reload attempt. The change notification is raised after that.
        /// </summary>
        public int SelectedStartYear
        {
            get => _selectedStartYear;
            set
            {
                _selectedStartYear = value;
                ValidateStartDateAndChangeDate();
                RaisePropertyChanged(nameof(SelectedStartYear));
            }
        }

        /// <summary>
        /// Setting the end year is checked against the start year and can move the start year or
        /// month, then it recomputes the dates and tries a reload.
        /// </summary>
        public int SelectedEndYear
        {
            get => _selectedEndYear;
            set
            {
                _selectedEndYear = value;
                ValidateEndDateAndChangeDate();
                RaisePropertyChanged(nameof(SelectedEndYear));
            }
        }

        public List<int> Years
        {
            get => _years;
            set
            {
                _years = value;
                RaisePropertyChanged(nameof(Years));
            }
        }

        public List<string> Months
        {
            get => _lblMonths;
            set
            {
                _lblMonths = value;
                RaisePropertyChanged(nameof(Months));
            }
        }

        public List<string> EndMonths
        {
            get => _lblEndMonths;
            set
            {
                _lblEndMonths = value;
                RaisePropertyChanged(nameof(EndMonths));
            }
        }

        /// <summary>
        /// The UI binds month names, while the backing field keeps the month number. An unknown
        /// name becomes 0, which ConvertMonthtoInt treats as "All Months".
        /// </summary>
        public string SelectedStartMonth
        {
            get => ConvertInttoMonth(_selectedStartMonth);
            set
            {
                _selectedStartMonth = ConvertMonthtoInt(value);
                ValidateStartDateAndChangeDate();
                RaisePropertyChanged(nameof(SelectedStartMonth));
            }
        }

        /// <summary>
        /// As with the start month, a name is stored as its number; the end list never offers "All
        /// Months", so normal UI use gives 1 to 12.
        /// </summary>
        public string SelectedEndMonth
        {
            get => ConvertInttoMonth(_selectedEndMonth);
            set
            {
                _selectedEndMonth = ConvertMonthtoInt(value);
                ValidateEndDateAndChangeDate();
                RaisePropertyChanged(nameof(SelectedEndMonth));
            }
        }

        /// <summary>
        /// The total properties below are written in bulk by CalculateTotals through their backing
        /// fields; their setters exist only for direct assignment.
        /// </summary>
        public int FieldsMappedTotal
        {
            get => _fieldsMappedTotal;
            set
            {
                _fieldsMappedTotal = value;
                RaisePropertyChanged(nameof(FieldsMappedTotal));
            }
        }

        public int DemoCountTotal
        {
            get => _demoCountTotal;
            set
            {
                _demoCountTotal = value;
                RaisePropertyChanged(nameof(DemoCountTotal));
            }
        }

        public double GPSAreaTotal
        {
            get => _gpsAreaTotal;
            set
            {
                _gpsAreaTotal = value;
                RaisePropertyChanged(nameof(GPSAreaTotal));
            }
        }

        public double ScoutingAcresTotal
        {
            get => _scoutingAcresTotal;
            set
            {
                _scoutingAcresTotal = value;
                RaisePropertyChanged(nameof(ScoutingAcresTotal));
            }
        }

        public double AnnualSwatAreaTotal
        {
            get => _annualSwatAreaTotal;
            set
            {
                _annualSwatAreaTotal = value;
                RaisePropertyChanged(nameof(AnnualSwatAreaTotal));
            }
        }

        public double SpringSwatMapAreaTotal
        {
            get => _springSwatMapAreaTotal;
            set
            {
                _springSwatMapAreaTotal = value;
                RaisePropertyChanged(nameof(SpringSwatMapAreaTotal));
            }
        }

        public double SpringNonBilledAreaTotal
        {
            get => _springNonBilledAreaTotal;
            set
            {
                _springNonBilledAreaTotal = value;
                RaisePropertyChanged(nameof(SpringNonBilledAreaTotal));
            }
        }

        public double SpringDemoAreaTotal
        {
            get => _springDemoAreaTotal;
            set
            {
                _springDemoAreaTotal = value;
                RaisePropertyChanged(nameof(SpringDemoAreaTotal));
            }
        }

        public double FallSwatMapAreaTotal
        {
            get => _fallSwatMapAreaTotal;
            set
            {
                _fallSwatMapAreaTotal = value;
                RaisePropertyChanged(nameof(FallSwatMapAreaTotal));
            }
        }

        public double FallNonBilledAreaTotal
        {
            get => _fallNonBilledAreaTotal;
            set
            {
                _fallNonBilledAreaTotal = value;
                RaisePropertyChanged(nameof(FallNonBilledAreaTotal));
            }
        }

        public double FallDemoAreaTotal
        {
            get => _fallDemoAreaTotal;
            set
            {
                _fallDemoAreaTotal = value;
                RaisePropertyChanged(nameof(FallDemoAreaTotal));
            }
        }

        public double NewSwatMapAreaTotal
        {
            get => _newSwatMapAreaTotal;
            set
            {
                _newSwatMapAreaTotal = value;
                RaisePropertyChanged(nameof(NewSwatMapAreaTotal));
            }
        }

        public double TotalNonBilledAreaTotal
        {
            get => _totalNonBilledAreaTotal;
            set
            {
                _totalNonBilledAreaTotal = value;
                RaisePropertyChanged(nameof(TotalNonBilledAreaTotal));
            }
        }

        public double TotalDemoAreaTotal
        {
            get => _totalDemoAreaTotal;
            set
            {
                _totalDemoAreaTotal = value;
                RaisePropertyChanged(nameof(TotalDemoAreaTotal));
            }
        }

        public int RXFilesMadeByBeldavioTotal
        {
            get => _rxFilesMadeByBeldavioTotal;
            set
            {
                _rxFilesMadeByBeldavioTotal = value;
                RaisePropertyChanged(nameof(RXFilesMadeByBeldavioTotal));
            }
        }

        public int RXFilesMadeByPartnerTotal
        {
            get => _rxFilesMadeByPartnerTotal;
            set
            {
                _rxFilesMadeByPartnerTotal = value;
                RaisePropertyChanged(nameof(RXFilesMadeByPartnerTotal));
            }
        }


        public int RXFilesTotal
        {
            get => _rxFilesTotal;
            set
            {
                _rxFilesTotal = value;
                RaisePropertyChanged(nameof(RXFilesTotal));
            }
        }

        public string SalesRegion
        {
            get => _salesRegion; set
            {
                _salesRegion = value;
                RaisePropertyChanged(nameof(SalesRegion));
            }
        }

        public string Country
        {
            get => _Country; set
            {
                _Country = value;
                RaisePropertyChanged(nameof(Country));
            }
        }

        public string StateOrProvince
        {
            get => _StateOrProvince; set
            {
                _StateOrProvince = value;
                RaisePropertyChanged(nameof(StateOrProvince));
            }
        }

        public string Consultant1
        {
            get => _consultant1; set
            {
                _consultant1 = value;
                RaisePropertyChanged(nameof(Consultant1));
            }
        }

        public int FieldsSoilTestedTotal
        {
            get => _fieldsSoilTestedTotal;
            set
            {
                _fieldsSoilTestedTotal = value;
                RaisePropertyChanged(nameof(FieldsSoilTestedTotal));
            }
        }

        public double ElnoRexAreaTotal
        {
            get => _elnoRexAreaTotal;
            set
            {
                _elnoRexAreaTotal = value;
                RaisePropertyChanged(nameof(ElnoRexAreaTotal));
            }
        }

        public double YppAreaTotal
        {
            get => _yppAreaTotal;
            set
            {
                _yppAreaTotal = value;
                RaisePropertyChanged(nameof(YppAreaTotal));
            }
        }

        /// <summary>
        /// Cleared by ValidateStartDateAndChangeDate when the start month is "All Months", since
        /// the range then covers the start year alone.
        /// </summary>
        public bool EndDateVisible
        {
            get => _endDateVisible;
            set
            {
                _endDateVisible = value;
                RaisePropertyChanged(nameof(EndDateVisible));
            }
        }

        /// <summary>
        /// A new command is built on every read. The returned task is not awaited, so a click
        /// during a load returns at once because of the IsLoading guard.
        /// </summary>
        public ICommand RefreshCommand
        {
            get { return new DelegateCommand(() => { LoadFarms(); }); }
        }

        /// <summary>
        /// Clearing goes through the SearchText setter, so all rows are shown again and the totals
        /// are recalculated.
        /// </summary>
        public ICommand ClearSearchText
        {
            get { return new DelegateCommand(() => { SearchText = ""; }); }
        }

        /// <summary>
        /// Writes the visible rows to a CSV file the user picks. A new command instance is created
        /// on every read of this property.
        /// </summary>
        public ICommand ExportToCSVCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        var csv = new CRCSV();
                        // The fourth heading is blank when no row has a billing tier, but every
                        // row still writes BillingTierName there, so the column count stays the
                        // same.
                        var sheetHeadings = new List<string>
                        {
                            "Consultant",
                            "Grower",
                            "Farm",
                            ShowBillingTiers ? "Farm Status" : "",
                            "State/Province",
                            "Country",
                            "Region",
                            "TotalGPSArea",
                            "FieldsMapped",
                            "DemoCount",
                            SwatConstants.Periods.Labels.SpringSwatMappedArea,
                            SwatConstants.Periods.Labels.SpringNonBilledArea,
                            SwatConstants.Periods.Labels.SpringDemoArea,
                            SwatConstants.Periods.Labels.FallSwatMappedArea,
                            SwatConstants.Periods.Labels.FallNonBilledArea,
                            SwatConstants.Periods.Labels.FallDemoArea,
                            "Total SWAT Mapped Area",
                            "Total Non-Billed Area",
                            "Total Demo Area",
                            "Annual SWAT Area",
                            "Scouting Area",
                            "RX Files Made By Beldavio",
                            "RX Files Made By Partner",
                            "RX Files Total",
                            "Consultant 1",
                            "Fields Soil Sampled",
                            "SWAT CAM Area",
                            "YPP Area"
                        };

                        csv.AddHeadings(sheetHeadings);

                        foreach (var row in _farms)
                        {
                            // Uses the same IsVisible test as VisibleFarms, so the file matches
                            // the filtered grid and not every loaded farm.
                            if (!row.IsVisible)
                                continue;

                            // The Consultant column repeats the company name on every row; the
                            // values follow the heading order exactly, so a new column must be
                            // added to both lists at the same position.
                            var rowEntries = new List<string>
                            {
                                _companyName,
                                row.GrowerName,
                                row.FarmName,
                                row.BillingTierName,
                                row.StateOrProvince,
                                row.Country,
                                row.SalesRegion,
                                row.GPSArea.ToString(),
                                row.FieldsMapped.ToString(),
                                row.DemoCount.ToString(),
                                row.SpringSwatMapArea.ToString(),
                                row.SpringNonBilledArea.ToString(),
                                row.SpringDemoArea.ToString(),
                                row.FallSwatMapArea.ToString(),
                                row.FallNonBilledArea.ToString(),
                                row.FallDemoArea.ToString(),
                                row.NewSwatMapArea.ToString(),
                                row.TotalNonBilledArea.ToString(),
                                row.TotalDemoArea.ToString(),
                                row.AnnualSwatArea.ToString(),
                                row.ScoutingAcres.ToString(),
                                row.RXFilesMadeByBeldavio.ToString(),
                                row.RXFilesMadeByPartner.ToString(),
                                row.RXFilesTotal.ToString(),
                                row.Consultant1,
                                row.FieldsSoilTested.ToString(),
                                row.ElnoRexArea.ToString(),
                                row.YppArea.ToString()
                            };
                            csv.AddRow(rowEntries);
                        }

                        // The company name becomes the default file name, so characters that a
                        // file name cannot hold are removed first.
                        var companyNameForFile = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(_companyName);

                        // Proposes a file on the desktop named after the company; the user can
                        // still pick any path and any file type.
                        var saveFileDialog = new SaveFileDialog
                        {
                            Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*",
                            DefaultExt = "csv",
                            AddExtension = true,
                            FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), companyNameForFile + ".csv")
                        };

                        // ShowDialog returns a nullable bool, and a cancel or close returns false,
                        // so nothing is saved in that case.
                        if (saveFileDialog.ShowDialog() == true)
                        {
                            var fileName = saveFileDialog.FileName;
                            csv.Save(fileName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message shows the full exception text, and the exception is rethrown
                        // after it is closed.
                        MessageBox.Show($"Could Not export csv file {ex}");
                        throw;
                    }
                });
            }
        }

        /// <summary>
        /// The command is built once and cached, unlike the CSV and refresh commands.
        /// </summary>
        private ICommand _createInvoices;
        public ICommand CreateInvoices
        {
            get
            {
                return _createInvoices ??= new DelegateCommand(async () =>
                {
                    // Includes every non-empty row, whatever the search filter, one entry per
                    // farm. A grower with several farms therefore appears once per farm, and both
                    // sequences are lazy queries over _farms, read only when the navigator
                    // enumerates them.
                    var growerSummaries = _farms.Where(p => !p.IsEmpty).Select(partner => new CompanySummary(partner.GrowerID, partner.GrowerName));
                    var farmSummaries =   _farms.Where(p => !p.IsEmpty).Select(partner => new FarmSummary(partner.FarmID, partner.FarmName));

                    _createInvoicesTabNavigator.DisplayCreatePartnerInvoicesSelection(TabbedView, _companyID, growerSummaries, farmSummaries);
                });
            }
        }

        private ICommand _showPastInvoicesCommand;
        public ICommand ShowPastInvoicesCommand
        {
            get
            {
                // The false argument is passed unchanged, along with the company ID, to the
                // past-invoices navigator.
                return _showPastInvoicesCommand ??= new DelegateCommand(() =>
                {
                    _pastInvoicesTabNavigator.DisplayPastInvoices(TabbedView, false, _companyID);
                });
            }
        }

        private ICommand _editCompanyInvoiceSettingsCommand;
        private readonly InvoiceCompanySettings_TabNavigator _invoiceCompanySettings_TabNavigator;

        public ICommand EditCompanyInvoiceSettingsCommand 
        {
            get
            {
                return _editCompanyInvoiceSettingsCommand ??= new DelegateCommand(() =>
                {
                    // Opens the company's invoice settings tab using the name and ID stored by
                    // SetApp.
                    _invoiceCompanySettings_TabNavigator.DisplayEditInvoiceCompanySettings(TabbedView, _companyName, _companyID, null );
                });
            }
        }

        /// <summary>
        /// Called from a farm row, this passes the current StartDate and EndDate so that the farm
        /// tab shows the same period as this summary.
        /// </summary>
        public void NavigateToFarm(Guid farmID, string farmName, string acresUnit, Guid growerId)
        {
            _adminFarmInvoicingTabNavigator.DisplayAdminFarmInvoicing(TabbedView, _companyID, farmID, growerId, farmName, _companyName, acresUnit, _startDate, _endDate);
        }

        public override Type WPFViewType()
        {
            return typeof(AdminConsultantInvoicing_View);
        }

        /// <summary>
        /// Appends the years from 2021 up to two years past the current year, without clearing the
        /// list first or raising a change for Years. With a current year of 2025, lastYear is 2028
        /// and the list gains 2021 to 2027.
        /// </summary>
        public void SetYears()
        {
            var firstYear = 2021;
            int currentYear = _currentDateTime.Year;
            int yearsToAdd = 3;
            int lastYear = currentYear + yearsToAdd;
            for (int year = firstYear; year < lastYear; year++)
            {
                _years.Add(year);
            }
        }

        /// <summary>
        /// Keeps the end at or after the start when the start side changes, then recomputes the
        /// dates and reloads. Setting SelectedEndMonth or SelectedEndYear here re-enters
        /// ValidateEndDateAndChangeDate, which also reaches ChangeStartEndDates.
        /// </summary>
        public void ValidateStartDateAndChangeDate()
        {
            EndDateVisible = true;

            // The month is pulled forward only when the end year is not later. For example, a
            // start of May 2024 and an end of March 2024 makes the end May 2024, while November
            // 2024 to February 2025 is left alone.
            if (_selectedStartMonth > _selectedEndMonth && _selectedEndYear <= _selectedStartYear)
            {
                SelectedEndMonth = SelectedStartMonth;
            }

            // A start year past the end year moves the end year up to match. For example, a start
            // of 2025 and an end of 2024 makes both 2025.
            if (_selectedStartYear > _selectedEndYear)
            {
                SelectedEndYear = SelectedStartYear;
            }

            // "All Months" means the whole start year, so the end picker is hidden; the end fields
            // keep their values and ChangeStartEndDates ignores them.
            if (_selectedStartMonth == 0)
            {
                EndDateVisible = false;
            }

            ChangeStartEndDates();
        }

        /// <summary>
        /// Mirrors the start check from the end side. An end before the start drags the start back
        /// to the end month or year, then the dates are recomputed and a reload is tried.
        /// </summary>
        public void ValidateEndDateAndChangeDate()
        {
            // For example, a start of August 2024 and an end moved to June 2024 sets the start to
            // June; the setter call runs ValidateStartDateAndChangeDate on the way.
            if (_selectedEndMonth < _selectedStartMonth && _selectedEndYear <= _selectedStartYear)
            {
                SelectedStartMonth = SelectedEndMonth;
            }

            if (_selectedEndYear < _selectedStartYear)
            {
                SelectedStartYear = SelectedEndYear;
            }

            ChangeStartEndDates();
        }


        /// <summary>
        /// Turns the selected months and years into StartDate and EndDate, then starts a reload.
        /// LoadFarms is not awaited, so this returns at its first await, or at once if a load is
        /// already running.
        /// </summary>
        public void ChangeStartEndDates()
        {
            if (_selectedStartMonth != 0)
            {
                // The range runs from the first of the start month to the last day of the end
                // month. For example, March to February 2024 gives 1 March 2024 as the start, and
                // DaysInMonth(2024, 2) = 29 gives 29 February 2024 as the end day.
                StartDate = new DateTime(_selectedStartYear, _selectedStartMonth, 1);
                EndDate = CRDateTimeHelper.EndOfDay(new DateTime(_selectedEndYear, _selectedEndMonth, DateTime.DaysInMonth(_selectedEndYear, _selectedEndMonth)));
            }
            else
            {
                // With "All Months" the range is 1 January to 31 December of the start year; the
                // end year and month play no part.
                StartDate = new DateTime(_selectedStartYear, 1, 1);
                EndDate = CRDateTimeHelper.EndOfDay(new DateTime(_selectedStartYear, 12, DateTime.DaysInMonth(_selectedStartYear, 12)));
            }

            LoadFarms();
        }

        /// <summary>
        /// List.Find returns the default tuple when nothing matches, so a name not in the list, or
        /// null, yields 0, which is the "All Months" number.
        /// </summary>
        public int ConvertMonthtoInt(string month)
        {
            return _srcMonths.Find(m => m.Item1 == month).Item2;
        }

        /// <summary>
        /// A number outside 0 to 12 finds no entry, and the default tuple gives null as the name.
        /// </summary>
        public string ConvertInttoMonth(int month)
        {
            return _srcMonths.Find(m => m.Item2 == month).Item1;
        }

        /// <summary>
        /// Must be called before the view is used: it sets the company context and the acre unit
        /// that AcresUnitDisplay needs, then performs the first load.
        /// </summary>
        public void SetApp(CropRecordsApp app, Guid companyID, string companyName, string acresUnit)
        {
            App = app;
            _companyID = companyID;
            _companyName = companyName;
            AcresUnit = acresUnit;
            _currentDateTime = DateTime.Now;

            // The backing fields are written directly rather than through the setters, so no
            // validation or reload runs for each of the four values; the single
            // ChangeStartEndDates below does the one load.
            _selectedStartYear = _currentDateTime.Year;
            _selectedEndYear = _currentDateTime.Year;
            _selectedStartMonth = _currentDateTime.Month;
            _selectedEndMonth = _currentDateTime.Month;

            // SetYears appends, so calling SetApp again on the same instance adds the year range a
            // second time.
            SetYears();
            HeaderText = "Invoicing Tool - " + _companyName;

            ChangeStartEndDates();
        }

        /// <summary>
        /// Replaces all rows with the server's farms for the current company and the current
        /// StartDate and EndDate. A call made while IsLoading is true returns at once without
        /// loading.
        /// </summary>
        public async Task LoadFarms()
        {
            if (IsLoading)
                return;

            IsLoading = true;
            // Both lists are emptied before the request, so the grid is blank while the server
            // call runs.
            ViewModelBase_Manager.ClearBindingList(Farms);
            VisibleFarms.Clear();

            var farms = await GetLivingReportFarmsRequest.GetLivingReportFarms(_serverConnection, _companyID, _startDate, _endDate);
            foreach (var farm in farms.Farms)
            {
                var row = new AdminConsultantInvoicing_FarmRow();
                // Each row gets this view model, the user and the company ID. TabbedView is copied
                // next so that navigation from the row can open tabs.
                row.SetFarm(this, _clientDeviceUser, _companyID, farm);
                row.TabbedView = TabbedView;
                _farms.Add(row);
            }

            RaisePropertyChanged(nameof(Farms));
            RaisePropertyChanged(nameof(ShowBillingTiers));
            // Rows are first added to _farms and only then copied into VisibleFarms. Each row's
            // IsVisible starts from the state that SetFarm gives it; FilterFarms applies any search
            // text still entered (an empty one keeps every row), rebuilds VisibleFarms and only then
            // recalculates the totals, which are summed over visible rows.
            FilterFarms();
            // Billing tiers are fetched after the rows are filtered and totalled, so the grid and
            // totals are filled in before this call finishes.
            await FetchBillingTiers();

            // Reached only when both server calls complete; the flag is what lets the next
            // LoadFarms run.
            IsLoading = false;
        }

        /// <summary>
        /// Sums each per-row figure over the rows whose IsVisible is true. It is called from
        /// FilterFarms, so the totals follow both the search text and the empty-farm state that
        /// each row had at that moment.
        /// </summary>
        public void CalculateTotals()
        {
            // The backing fields are reset and summed directly, so each property raises just one
            // change notification at the end rather than one per row.
            _fieldsMappedTotal = 0;
            _demoCountTotal = 0;
            _gpsAreaTotal = 0;
            _springSwatMapAreaTotal = 0;
            _springNonBilledAreaTotal = 0;
            _springDemoAreaTotal = 0;
            _fallSwatMapAreaTotal = 0;
            _fallNonBilledAreaTotal = 0;
            _fallDemoAreaTotal = 0;
            _newSwatMapAreaTotal = 0;
            _totalNonBilledAreaTotal = 0;
            _totalDemoAreaTotal = 0;
            _annualSwatAreaTotal = 0;
            _scoutingAcresTotal = 0;
            _rxFilesMadeByBeldavioTotal = 0;
            _rxFilesMadeByPartnerTotal = 0;
            _rxFilesTotal = 0;
            _fieldsSoilTestedTotal = 0;
            _elnoRexAreaTotal = 0;
            _yppAreaTotal = 0;

            // With no rows, or no visible rows, every total stays 0.
            foreach (var farmRow in Farms)
            {
                if (farmRow.IsVisible)
                {
                    _fieldsMappedTotal += farmRow.FieldsMapped;
                    _demoCountTotal += farmRow.DemoCount;
                    _gpsAreaTotal += farmRow.GPSArea;
                    _springSwatMapAreaTotal += farmRow.SpringSwatMapArea;
                    _springNonBilledAreaTotal += farmRow.SpringNonBilledArea;
                    _springDemoAreaTotal += farmRow.SpringDemoArea;
                    _fallSwatMapAreaTotal += farmRow.FallSwatMapArea;
                    _fallNonBilledAreaTotal += farmRow.FallNonBilledArea;
                    _fallDemoAreaTotal += farmRow.FallDemoArea;
                    _newSwatMapAreaTotal += farmRow.NewSwatMapArea;
                    _totalNonBilledAreaTotal += farmRow.TotalNonBilledArea;
                    _totalDemoAreaTotal += farmRow.TotalDemoArea;
                    _annualSwatAreaTotal += farmRow.AnnualSwatArea;
                    _scoutingAcresTotal += farmRow.ScoutingAcres;
                    _rxFilesMadeByBeldavioTotal += farmRow.RXFilesMadeByBeldavio;
                    _rxFilesMadeByPartnerTotal += farmRow.RXFilesMadeByPartner;
                    _rxFilesTotal += farmRow.RXFilesTotal;
                    _fieldsSoilTestedTotal += farmRow.FieldsSoilTested;
                    _elnoRexAreaTotal += farmRow.ElnoRexArea;
                    _yppAreaTotal += farmRow.YppArea;
                }
            }

            // Every total is announced, even one that did not change, so that all bound cells
            // update together.
            RaisePropertyChanged(nameof(FieldsMappedTotal));
            RaisePropertyChanged(nameof(DemoCountTotal));
            RaisePropertyChanged(nameof(GPSAreaTotal));
            RaisePropertyChanged(nameof(SpringSwatMapAreaTotal));
            RaisePropertyChanged(nameof(SpringNonBilledAreaTotal));
            RaisePropertyChanged(nameof(SpringDemoAreaTotal));
            RaisePropertyChanged(nameof(FallSwatMapAreaTotal));
            RaisePropertyChanged(nameof(FallNonBilledAreaTotal));
            RaisePropertyChanged(nameof(FallDemoAreaTotal));
            RaisePropertyChanged(nameof(NewSwatMapAreaTotal));
            RaisePropertyChanged(nameof(TotalNonBilledAreaTotal));
            RaisePropertyChanged(nameof(TotalDemoAreaTotal));
            RaisePropertyChanged(nameof(AnnualSwatAreaTotal));
            RaisePropertyChanged(nameof(ScoutingAcresTotal));
            RaisePropertyChanged(nameof(RXFilesMadeByBeldavioTotal));
            RaisePropertyChanged(nameof(RXFilesMadeByPartnerTotal));
            RaisePropertyChanged(nameof(RXFilesTotal));
            RaisePropertyChanged(nameof(FieldsSoilTestedTotal));
            RaisePropertyChanged(nameof(ElnoRexAreaTotal));
            RaisePropertyChanged(nameof(YppAreaTotal));
        }

        /// <summary>
        /// Gives each row the current search text, which may be null or empty, and lets the row
        /// decide its own IsVisible. It then rebuilds VisibleFarms and the totals in that order,
        /// because the totals read IsVisible.
        /// </summary>
        private void FilterFarms()
        {
            foreach (var row in _farms)
            {
                row.Filter(_searchText);
            }

            RebuildVisibleFarms();
            CalculateTotals();
        }

        /// <summary>
        /// Loads the partner billing tiers from the server and wraps them in a new BindingList; it
        /// does not raise a change for BillingTiers.
        /// </summary>
        private async Task FetchBillingTiers()
        {
            var billingTiers = await BillingTierServerRequests.FetchPartnerBillingTiers(_serverConnection);
            BillingTiers = new BindingList<BillingTierDto>(billingTiers);
        }

        /// <summary>
        /// The base class is disposed first, then the billing tier list is dropped.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            BillingTiers = null;
        }

        /// <summary>
        /// Passes the full row list, hidden rows included, so every row's child tabs are refreshed.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            this.RefreshTabbedViews(_farms);
        }
    }
}

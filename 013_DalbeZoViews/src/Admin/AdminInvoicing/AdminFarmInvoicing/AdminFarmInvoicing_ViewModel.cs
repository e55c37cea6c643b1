/*
 * Drives an invoicing grid for one farm: a host calls SetApp with the company, farm and date
 * range, which turns the range into year and month picks and loads the farm's field rows from the
 * server for the chosen period. Each row holds per-field areas and counts; search text, a
 * field-owner pick and the hide-empty flag mark rows visible or hidden, and the visible rows feed
 * VisibleFields, the owner list, the column totals and the CSV export. Changing any year or month
 * pick validates the pair, recomputes StartDate and EndDate and reloads, while LoadFields folds
 * overlapping calls into one follow-up load. Administrators can open a per-field editor whose
 * changed values are sent back to the server before a reload.
 */
using DalbeZo.Helper;
using DalbeZo.Views.Invoices.InvoiceCompanySettings;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Win32;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;
using RenraTec.CSV;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminFarmInvoicing
{
    /// <summary>
    /// View model for the farm invoicing view, created fresh on each resolve (transient) and made
    /// usable only after SetApp has supplied the farm and period; it also serves as the field
    /// editor host that rows call back into through EditField.
    /// </summary>
    [SRDITransient]
    public class AdminFarmInvoicing_ViewModel : ViewModelBase, IAdminFarmInvoicingFieldEditor
    {
        private InvoiceCompanySettings_TabNavigator _invoiceCompanySettings_TabNavigator;
        /// <summary>
        /// Set only in SetApp and passed on every server request and to the settings navigator,
        /// together with _farmID and _growerCompanyId.
        /// </summary>
        private Guid _companyID;
        private DateTime _endDate;
        private Guid _farmID;
        private Guid _growerCompanyId;
        private string _farmName;
        private bool _isLoading;
        private string _searchText;
        private string _selectedFieldOwner;
        private DateTime _startDate;
        /// <summary>
        /// The signed-in device user; its administrator flag gates field editing and the hyperlink
        /// state, and with its contact company it decides whether the settings button shows.
        /// </summary>
        private ClientDeviceUser cdu;
        private MELLAREXServerConnection _serverConnection;
        private bool _showEditCompanySettings;
        private ICommand _editCompanyInvoiceSettingsCommand;
        /// <summary>
        /// AcresUnit is lowercased before lookup, so the heading does not depend on how the caller
        /// cased the unit passed to SetApp.
        /// </summary>
        public string AcresUnitDisplay => AcresConverter.AcresUnitHeading(AcresUnit.ToLower());
        public string SelectedFieldOwner
        {
            get
            {
                return _selectedFieldOwner;
            }
            set
            {
                if (_selectedFieldOwner != value)
                {
                    _selectedFieldOwner = value;
                    // Picking an owner skips rebuilding the owner list, so the drop-down keeps
                    // every owner it offered; clearing the pick with null lets UpdateFilters
                    // rebuild the list from the rows then visible.
                    var filterToIgnore = value == null ? null : "fieldowners";
                    RaisePropertyChanged(nameof(SelectedFieldOwner));
                    FilterFields(filterToIgnore);
                }
            }
        }

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        public bool ShowEditCompanySettings
        {
            get
            {
                return _showEditCompanySettings;
            }
            set
            {
                _showEditCompanySettings = value;
                RaisePropertyChanged(nameof(ShowEditCompanySettings));
            }
        }

        /// <summary>
        /// Backing store for every loaded row, visible or not; exports, totals and filtering walk
        /// this list and test each row's IsVisible.
        /// </summary>
        public BindingList<AdminFarmInvoicing_FieldRow> Fields
        {
            get
            {
                return _fields;
            }
            set
            {
                _fields = value;
                RaisePropertyChanged(nameof(Fields));
            }
        }

        /// <summary>
        /// Rows are copied in the order of _fields, which LoadFields sorted, so the grid keeps that
        /// order after each filter pass.
        /// </summary>
        private void RebuildVisibleFields()
        {
            VisibleFields.Clear();
            foreach (var field in _fields)
            {
                if (field.IsVisible)
                {
                    VisibleFields.Add(field);
                }
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                if (_searchText != value)
                {
                    // An empty box is stored as null, so typing then deleting text leaves the same
                    // state as the clear-search command.
                    if (value == "")
                    {
                        value = null;
                    }
                    _searchText = value;
                    RaisePropertyChanged(nameof(SearchText));
                    FilterFields();
                }
            }
        }

        /// <summary>
        /// Starts true, so rows the row filter treats as empty are hidden on first load.
        /// </summary>
        public bool HideEmptyFields
        {
            get
            {
                return _hideEmptyFields;
            }
            set
            {
                if (_hideEmptyFields != value)
                {
                    _hideEmptyFields = value;
                    RaisePropertyChanged(nameof(HideEmptyFields));
                    FilterFields();
                }
            }
        }

        /// <summary>
        /// Setting this alone does not reload; ChangeStartEndDates sets both dates and then calls
        /// LoadFields.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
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
            get
            {
                return _endDate;
            }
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
        /// The new year is stored before validation so ValidateStartDateAndChangeDate compares
        /// against it; validation may also move the end picks and triggers a reload.
        /// </summary>
        public int SelectedStartYear
        {
            get
            {
                return _selectedStartYear;
            }
            set
            {
                _selectedStartYear = value;
                ValidateStartDateAndChangeDate();
                RaisePropertyChanged(nameof(SelectedStartYear));

            }
        }

        /// <summary>
        /// Stored before ValidateEndDateAndChangeDate runs, which may pull the start picks back and
        /// triggers a reload.
        /// </summary>
        public int SelectedEndYear
        {
            get
            {
                return _selectedEndYear;

            }
            set
            {
                _selectedEndYear = value;
                ValidateEndDateAndChangeDate();
                RaisePropertyChanged(nameof(SelectedEndYear));

            }
        }

        public List<int> Years
        {
            get
            {
                return _years;
            }
            set
            {
                _years = value;
                RaisePropertyChanged(nameof(Years));
            }
        }


        public List<string> Months
        {
            get
            {
                return _lblMonths;
            }
            set
            {
                _lblMonths = value;
                RaisePropertyChanged(nameof(Months));
            }

        }

        public List<string> EndMonths
        {
            get
            {
                return _lblEndMonths;
            }
            set
            {
                _lblEndMonths = value;
                RaisePropertyChanged(nameof(EndMonths));
            }

        }

        /// <summary>
        /// Month picks are kept as numbers and converted through _srcMonths; the name "All Months"
        /// maps to 0, meaning the whole start year.
        /// </summary>
        public string SelectedStartMonth
        {
            get
            {
                return ConvertInttoMonth(_selectedStartMonth);
            }
            set
            {
                _selectedStartMonth = ConvertMonthtoInt(value);
                ValidateStartDateAndChangeDate();
                RaisePropertyChanged(nameof(SelectedStartMonth));
            }
        }

        public string SelectedEndMonth
        {
            get
            {
                return ConvertInttoMonth(_selectedEndMonth);
            }
            set
            {
                _selectedEndMonth = ConvertMonthtoInt(value);
                ValidateEndDateAndChangeDate();
                RaisePropertyChanged(nameof(SelectedEndMonth));
            }
        }

        /// <summary>
        /// Hidden while the start month is "All Months", since the range then covers the whole
        /// start year and the end picks are not used.
        /// </summary>
        public bool EndDateVisible
        {
            get
            {
                return _endDateVisible;
            }
            set
            {
                _endDateVisible = value;
                RaisePropertyChanged(nameof(EndDateVisible));
            }
        }

        /// <summary>
        /// Read straight from the user and never re-raised, so it stays fixed for the view model's
        /// lifetime.
        /// </summary>
        public bool HyperLinkEnabled
        {
            get
            {
                return cdu.IsAdministrator;
            }
        }

        /// <summary>
        /// Each total below is rebuilt by CalculateTotals from the visible rows; the private
        /// setters raise nothing, so that method raises every change itself.
        /// </summary>
        public int IsActiveTotal { get; private set; } = 0;


        public Double GPSAreaTotal { get; private set; } = 0;


        public Double SpringSwatMapAreaTotal { get; private set; } = 0;


        public Double SpringNonBilledAreaTotal { get; private set; } = 0;


        public Double SpringDemoAreaTotal { get; private set; } = 0;


        public Double FallSwatMapAreaTotal { get; private set; } = 0;


        public Double FallNonBilledAreaTotal { get; private set; } = 0;


        public Double FallDemoAreaTotal { get; private set; } = 0;


        public Double NewSwatMapAreaTotal { get; private set; } = 0;


        public Double TotalNonBilledAreaTotal { get; private set; } = 0;


        public Double TotalDemoAreaTotal { get; private set; } = 0;


        public Double AnnualSwatAreaTotal { get; private set; } = 0;


        public Double ScoutingAcresTotal { get; private set; } = 0;


        public int RXFilesMadeByBeldavioTotal { get; private set; } = 0;


        public int RXFilesMadeByPartnerTotal { get; private set; } = 0;


        public int RXFilesTotal { get; private set; } = 0;


        public Double ElnoRexAreaTotal { get; private set; } = 0;


        public Double YppAreaTotal { get; private set; } = 0;


        /// <summary>
        /// Month names and numbers for both pickers; entry 0 stands for the whole year and is left
        /// out of the end-month list.
        /// </summary>
        private readonly static List<(string MonthName, int MonthNumber)> _srcMonths = new List<(string, int)>()
        {
            ("All Months", 0),
            ( "January", 1),
            ( "February", 2),
            ( "March", 3),
             ( "April", 4),
             ( "May", 5),
             ( "June", 6),
             ( "July", 7),
             ( "August", 8),
             ( "September", 9),
             ( "October", 10),
             ( "November", 11),
             ( "December", 12)
        };

        /// <summary>
        /// A new command is built on each read; its async body awaits a full reload of the current
        /// period.
        /// </summary>
        public ICommand RefreshCommand => new DelegateCommand(async () =>
        {
            await LoadFields();
        });

        public ICommand ClearSearchText => new DelegateCommand(() =>
        {
            SearchText = null;
        });

        public ICommand ClearSelectedFieldOwner => new DelegateCommand(() =>
        {
            SelectedFieldOwner = null;
        });

        /// <summary>
        /// Built once and cached, unlike the other commands; it opens the company settings editor
        /// for this farm's company and grower company.
        /// </summary>
        public ICommand EditCompanyInvoiceSettingsCommand
        {
            get
            {
                return _editCompanyInvoiceSettingsCommand ?? (_editCompanyInvoiceSettingsCommand =
                    new DelegateCommand(() =>
                  {
                      _invoiceCompanySettings_TabNavigator.DisplayEditInvoiceCompanySettings(TabbedView, _farmName, _companyID, _growerCompanyId);
                  }));
            }
        }
        public ICommand ExportToCSVCommand
        {
            get
            {
                // Writes one CSV row per visible row, so the export matches what the grid shows
                // under the current filters.
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        var list = new CRCSV();
                        // Headings and row values are matched by position, so a new column must be
                        // added at the same index in both lists.
                        var headinglist = new List<string>()
                        {
                            "Farm",
                            "Field",
                            "Active",
                            "TotalGPSArea",
                            "DateLastMapped",
                            CropRecordsPCL.SwatConstants.Periods.Labels.SpringSwatMappedArea,
                            CropRecordsPCL.SwatConstants.Periods.Labels.SpringNonBilledArea,
                            CropRecordsPCL.SwatConstants.Periods.Labels.SpringDemoArea,
                            CropRecordsPCL.SwatConstants.Periods.Labels.FallSwatMappedArea,
                            CropRecordsPCL.SwatConstants.Periods.Labels.FallNonBilledArea,
                            CropRecordsPCL.SwatConstants.Periods.Labels.FallDemoArea,
                            "Total SWAT Mapped Area",
                            "Total Non-Billed Area",
                            "Total Demo Area",
                            "Annual SWAT Area",
                            "Scouting Area",
                            "RX Files Made by Beldavio",
                            "RX Files Made By Partner",
                            "RX Files Total",
                            "Soil Sampling Complete",
                            "Soil Test Package",
                            "SWAT CAM Area",
                            "YPP Area"
                        };
                        list.AddHeadings(headinglist);

                        foreach (var f in _fields)
                        {
                            if (f.IsVisible)
                            {
                                var collectiondata = new List<string>();
                                // Every row repeats the farm name, because one export covers one
                                // farm.
                                collectiondata.Add(_farmName);
                                collectiondata.Add(f.FieldName);
                                collectiondata.Add(f.IsActiveText);
                                collectiondata.Add(f.GPSArea.ToString());
                                collectiondata.Add(f.LastMapped.ToString());
                                collectiondata.Add(f.SpringSwatMapArea.ToString());
                                collectiondata.Add(f.SpringNonBilledArea.ToString());
                                collectiondata.Add(f.SpringDemoArea.ToString());
                                collectiondata.Add(f.FallSwatMapArea.ToString());
                                collectiondata.Add(f.FallNonBilledArea.ToString());
                                collectiondata.Add(f.FallDemoArea.ToString());
                                collectiondata.Add(f.NewSwatMapArea.ToString());
                                collectiondata.Add(f.TotalNonBilledArea.ToString());
                                collectiondata.Add(f.TotalDemoArea.ToString());
                                collectiondata.Add(f.AnnualSwatArea.ToString());
                                collectiondata.Add(f.ScoutingAcres.ToString());
                                collectiondata.Add(f.RXFilesMadeByBeldavio.ToString());
                                collectiondata.Add(f.RXFilesMadeByPartner.ToString());
                                collectiondata.Add(f.RXFilesTotal.ToString());
                                collectiondata.Add(f.SoilTestCompleted.ToString());
                                collectiondata.Add(f.SoilTestPackage);
                                collectiondata.Add(f.ElnoRexArea.ToString());
                                collectiondata.Add(f.YppArea.ToString());
                                list.AddRow(collectiondata);
                            }
                        }

                        // The farm name is stripped of characters not allowed in file names before
                        // being used as the suggested file name on the desktop.
                        var filepart = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(_farmName);

                        SaveFileDialog saveFileDialog = new SaveFileDialog
                        {
                            Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*",
                            DefaultExt = "csv",
                            AddExtension = true,
                            FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), filepart + ".csv")
                        };

                        // ShowDialog returns a nullable bool, so cancel and close both skip
                        // writing.
                        if (saveFileDialog.ShowDialog() == true)
                        {
                            string filePath = saveFileDialog.FileName;
                            list.Save(filePath);
                        }

                    }

                    catch (Exception ex)
                    {
                        // The error is shown to the user and then rethrown to the command's
                        // caller.
                        MessageBox.Show($"Could Not export csv file {ex}");
                        throw;
                    }
                });
            }
        }

        /// <summary>
        /// Opens a modal editor for one row and sends to the server only the values the user
        /// changed, then reloads on success.
        /// </summary>
        public async Task EditField(AdminFarmInvoicing_FieldRow fieldRow)
        {
            // Non-administrators get no editor and no message.
            if (!cdu.IsAdministrator)
            {
                return;
            }

            // Owned by the parent window and centred on it so the modal dialog stays above the
            // invoicing view.
            var window = new AdminFarmInvoicingFieldEditorWindow(fieldRow)
            {
                Owner = ParentWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            window.ShowDialog();
            if (window.Save)
            {
                // Null means unchanged: each value is compared with the row's current one, so
                // toggling only Active sends isActive and leaves the three areas null.
                double? annualSwatArea = null;
                if (window.AnnualAcres != fieldRow.AnnualSwatArea)
                {
                    annualSwatArea = window.AnnualAcres;
                }

                double? springSwatMapArea = null;
                if (window.SpringSwatMapArea != fieldRow.SpringSwatMapArea)
                {
                    springSwatMapArea = window.SpringSwatMapArea;
                }

                double? fallSwatMapArea = null;
                if (window.FallSwatMapArea != fieldRow.FallSwatMapArea)
                {
                    fallSwatMapArea = window.FallSwatMapArea;
                }


                bool? isActive = null;
                if (window.Active != fieldRow.IsActive)
                {
                    isActive = window.Active;
                }

                // When nothing changed no request is made, even if the user pressed Save.
                if (annualSwatArea != null || springSwatMapArea != null || fallSwatMapArea != null || isActive != null)
                {

                    // The current StartDate and EndDate go with the edit, so the change applies to
                    // the period being viewed.
                    var response = await EditLivingReportField1.EditLivingReportField(_serverConnection, fieldRow.FieldID, _farmID, _companyID, annualSwatArea, springSwatMapArea, fallSwatMapArea, isActive, _startDate, _endDate);
                    if (response.Success)
                    {
                        // A reload refreshes the row and the totals with the server's values; a
                        // reload already running marks a follow-up load instead.
                        LoadFields();
                    }
                    else
                    {
                        MessageBox.Show("There was one or more errors saving the submitted values");
                    }
                }

            }
        }

        public override Type WPFViewType()
        {
            return typeof(AdminFarmInvoicing_View);
        }
        /// <summary>
        /// Captured at construction and refreshed in SetApp; SetYears bases the year range on it.
        /// </summary>
        DateTime _currentDateTime = DateTime.Now;

        /// <summary>
        /// Start months include "All Months" at index 0.
        /// </summary>
        private List<string> _lblMonths = _srcMonths.Select(x => x.MonthName).ToList();

        /// <summary>
        /// End months skip "All Months", so the end picker always holds a real month.
        /// </summary>
        private List<string> _lblEndMonths = _srcMonths.Select(x => x.MonthName).Skip(1).ToList();

        /// <summary>
        /// Defaults to the current month and year until SetApp overwrites these from the supplied
        /// range.
        /// </summary>
        private int _selectedStartMonth = DateTime.Now.Month;


        private int _selectedEndMonth = DateTime.Now.Month;

        private int _selectedStartYear = DateTime.Now.Year;


        private int _selectedEndYear = DateTime.Now.Year;

        private List<int> _years = new List<int>();

        public BindingList<string> FieldOwners { get; set; } = new BindingList<string>();

        /// <summary>
        /// Filled only by RebuildVisibleFields; an observable collection so the grid updates as
        /// rows are added after a clear.
        /// </summary>
        public ObservableCollection<AdminFarmInvoicing_FieldRow> VisibleFields { get; } = new ObservableCollection<AdminFarmInvoicing_FieldRow>();

        /// <summary>
        /// Appends years from the code's first year through two years past the current year; the
        /// list is appended to, not cleared.
        /// </summary>
        public void SetYears()
        {
            var endyear = _currentDateTime.Year;
            for (int i = 2021; i < endyear + 3; i++)
            {

                _years.Add(i);

            }
        }

        /// <summary>
        /// Keeps the end picks no earlier than the start picks, then recomputes the dates and
        /// reloads; for example start March with end February of the same year moves the end to
        /// March of that year.
        /// </summary>
        public void ValidateStartDateAndChangeDate()
        {
            EndDateVisible = true;
            // The end year is written to the field directly so the end-year setter does not run
            // its own validation, while the end-month setter below does and triggers one more date
            // change.
            if (_selectedStartMonth > _selectedEndMonth && _selectedEndYear <= _selectedStartYear)
            {
                _selectedEndYear = _selectedStartYear;
                RaisePropertyChanged(nameof(SelectedEndYear));
                SelectedEndMonth = SelectedStartMonth;
            }

            // A start year later than the end year drags the end year up through its setter, which
            // validates again and reloads.
            if (_selectedStartYear > _selectedEndYear)
            {
                SelectedEndYear = SelectedStartYear;
            }


            // With "All Months" the month comparisons above never fire, since 0 is below every end
            // month, and only the start year counts.
            if (_selectedStartMonth == 0)
            {
                EndDateVisible = false;
            }
            ChangeStartEndDates();
        }

        /// <summary>
        /// Mirror of the start validation: moving the end picks before the start pulls the start
        /// picks back to match, then recomputes the dates and reloads.
        /// </summary>
        public void ValidateEndDateAndChangeDate()
        {
            // For example end February with start March of the same year sets the start year to
            // the end year and the start month to February.
            if (_selectedEndMonth < _selectedStartMonth && _selectedEndYear <= _selectedStartYear)
            {
                _selectedStartYear = _selectedEndYear;
                RaisePropertyChanged(nameof(SelectedStartYear));
                SelectedStartMonth = SelectedEndMonth;
            }

            if (_selectedEndYear < _selectedStartYear)
            {
                SelectedStartYear = SelectedEndYear;
            }
            ChangeStartEndDates();
        }


        /// <summary>
        /// Turns the picks into the query range and reloads; nested validation can call this
        /// several times in a row, and LoadFields folds those calls into one follow-up load.
        /// </summary>
        public void ChangeStartEndDates()
        {
            // For example start March and end May of year Y give StartDate 1 March Y and EndDate
            // from EndOfDay of 31 May Y.
            if (_selectedStartMonth != 0)
            {
                StartDate = new DateTime(_selectedStartYear, _selectedStartMonth, 1);
                EndDate = CRDateTimeHelper.EndOfDay(new DateTime(_selectedEndYear, _selectedEndMonth, DateTime.DaysInMonth(_selectedEndYear, _selectedEndMonth)));
            }
            else
            {
                // "All Months" covers 1 January to 31 December of the start year, whatever the end
                // picks hold.
                StartDate = new DateTime(_selectedStartYear, 1, 1);
                EndDate = CRDateTimeHelper.EndOfDay(new DateTime(_selectedStartYear, 12, DateTime.DaysInMonth(_selectedStartYear, 12)));
            }
            // Not awaited, so the setter that led here returns before the load finishes.
            LoadFields();
        }


        /// <summary>
        /// List.Find returns the default tuple when no name matches, so an unknown name yields 0,
        /// the whole-year choice.
        /// </summary>
        public int ConvertMonthtoInt(string month)
        {
            return _srcMonths.Find(m => m.MonthName == month).MonthNumber;
        }

        /// <summary>
        /// An unmatched number yields the default tuple, whose name is null.
        /// </summary>
        public string ConvertInttoMonth(int month)
        {
            return _srcMonths.Find(m => m.MonthNumber == month).MonthName;
        }

        private BindingList<AdminFarmInvoicing_FieldRow> _fields = new BindingList<AdminFarmInvoicing_FieldRow>();
        public string AcresUnit { get; set; } = string.Empty;
        private bool _hideEmptyFields = true;
        private bool _endDateVisible = true;




        /// <summary>
        /// Stores the injected navigator, user and server connection; the farm and period arrive
        /// later through SetApp.
        /// </summary>
        public AdminFarmInvoicing_ViewModel(InvoiceCompanySettings_TabNavigator invoiceCompanySettings_TabNavigator,
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection) : base()
        {
            cdu = clientDeviceUser;
            _serverConnection = serverConnection;
            _invoiceCompanySettings_TabNavigator = invoiceCompanySettings_TabNavigator;

            this.HeaderText = "Invoicing Tool";
        }

        /// <summary>
        /// Must run before the view is used: it stores the company and farm identity, turns the
        /// given range into picker values, builds the year list and starts the first load.
        /// </summary>
        public void SetApp(CropRecordsApp app,
    Guid companyID,
Guid farmID,
    Guid growerCompanyId,
    string farmName,
    string companyName,
    string acresUnit,
    DateTime startDate,
    DateTime endDate)
        {
            App = app;
            _companyID = companyID;
            _farmID = farmID;
            _growerCompanyId = growerCompanyId;
            _farmName = farmName;
            AcresUnit = acresUnit;

            // The picker fields are written directly to skip the setters' validation and reloads;
            // one load runs at the end instead.
            _currentDateTime = DateTime.Now;
            _selectedStartYear = startDate.Year;
            _selectedEndYear = endDate.Year;
            _selectedEndMonth = endDate.Month;
            // A range of January to December within one year is shown as "All Months" for that
            // year, with the end picks hidden.
            if (startDate.Month == 1 && endDate.Month == 12 && startDate.Year == endDate.Year)
            {
                _selectedStartMonth = 0;
                EndDateVisible = false;
            }
            else
            {
                _selectedStartMonth = startDate.Month;
            }
            // Called on each SetApp, and each call appends the year range to the list again.
            SetYears();

            // The settings button is shown to administrators, and to Beldavio employees whose own
            // company is the farm's company.
            ShowEditCompanySettings = cdu.IsAdministrator || (cdu.Contact.CompanyID == _companyID && cdu.IsBeldavioEmployee);
            RaisePropertyChanged(nameof(ShowEditCompanySettings));

            // Replaces the plain header set in the constructor with the company and farm names.
            this.HeaderText = $"Invoicing Tool - {companyName} - {farmName}";

            // Computes StartDate and EndDate from the picks just set and starts the first load.
            ChangeStartEndDates();
        }

        /// <summary>
        /// Set when LoadFields is called during a load, and checked once that load ends.
        /// </summary>
        private bool _reloadRequested;

        /// <summary>
        /// Fetches the farm's fields for the current range, wraps them as rows, applies filters and
        /// totals, and clears IsLoading even when the request throws.
        /// </summary>
        public async Task LoadFields()
        {
            // A load already in progress makes later calls return at once and mark one more
            // load, which runs after the current one with the latest date range.
            if (IsLoading)
            {
                _reloadRequested = true;
                return;
            }

            IsLoading = true;
            // Reset after the busy check so calls made during this load are the only ones that
            // trigger the follow-up.
            _reloadRequested = false;
            try
            {
                // Both lists are cleared before the await, so the grid shows no rows while the
                // request is in flight.
                ViewModelBase_Manager.ClearBindingList(Fields);
                VisibleFields.Clear();
                var farmResponse = await GetLivingReportFieldsRequest.GetLivingReportFields(_serverConnection, _companyID, _farmID, _startDate, _endDate);
                var fields = farmResponse.Fields;
                // Sorting uses the field type's own comparison, which fixes the order of _fields,
                // the grid and the export.
                fields.Sort();
                foreach (var field in fields)
                {
                    var fieldRow = new AdminFarmInvoicing_FieldRow();
                    // The row gets this view model as its editor host, which routes the row's edit
                    // requests to EditField.
                    fieldRow.SetField(field, this);

                    _fields.Add(fieldRow);
                }

                // The owner list is built from the rows first so the filter pass that follows can
                // check the selected owner against it.
                UpdateFilters();
                FilterFields();

                RaisePropertyChanged(nameof(Fields));
                // Totals are summed again here after FilterFields already did so, leaving them
                // matching the final visible rows.
                CalculateTotals();
            }
            finally
            {
                // Cleared before the follow-up check so the recursive call below is not rejected
                // as a concurrent load.
                IsLoading = false;
            }

            // A range change that arrived mid-load reloads now with the dates current at this
            // point; if the request threw, this is skipped and the exception propagates.
            if (_reloadRequested)
            {
                await LoadFields();
            }
        }

        /// <summary>
        /// Zeroes every total and sums the visible rows only, then raises each total so bound
        /// footers refresh.
        /// </summary>
        public void CalculateTotals()
        {
            IsActiveTotal = 0;
            GPSAreaTotal = 0;
            SpringSwatMapAreaTotal = 0;
            SpringNonBilledAreaTotal = 0;
            SpringDemoAreaTotal = 0;
            FallSwatMapAreaTotal = 0;
            FallNonBilledAreaTotal = 0;
            FallDemoAreaTotal = 0;
            NewSwatMapAreaTotal = 0;
            TotalNonBilledAreaTotal = 0;
            TotalDemoAreaTotal = 0;
            AnnualSwatAreaTotal = 0;
            ScoutingAcresTotal = 0;
            RXFilesMadeByBeldavioTotal = 0;
            RXFilesMadeByPartnerTotal = 0;
            RXFilesTotal = 0;
            ElnoRexAreaTotal = 0;
            YppAreaTotal = 0;
            foreach (var field in Fields)
            {
                if (field.IsVisible)
                {
                    // Count and GPS area include only active rows, while the other sums include
                    // inactive ones; for example one active row of 10 and one inactive row of 5
                    // give a count of 1 and GPS area 10.
                    if (field.IsActive)
                    {
                        IsActiveTotal += 1;
                        GPSAreaTotal += field.GPSArea;
                    }
                    SpringSwatMapAreaTotal += field.SpringSwatMapArea;
                    SpringNonBilledAreaTotal += field.SpringNonBilledArea;
                    SpringDemoAreaTotal += field.SpringDemoArea;
                    FallSwatMapAreaTotal += field.FallSwatMapArea;
                    FallNonBilledAreaTotal += field.FallNonBilledArea;
                    FallDemoAreaTotal += field.FallDemoArea;
                    NewSwatMapAreaTotal += field.NewSwatMapArea;
                    TotalNonBilledAreaTotal += field.TotalNonBilledArea;
                    TotalDemoAreaTotal += field.TotalDemoArea;
                    AnnualSwatAreaTotal += field.AnnualSwatArea;
                    ScoutingAcresTotal += field.ScoutingAcres;
                    RXFilesMadeByBeldavioTotal += field.RXFilesMadeByBeldavio;
                    RXFilesMadeByPartnerTotal += field.RXFilesMadeByPartner;
                    RXFilesTotal += field.RXFilesTotal;
                    ElnoRexAreaTotal += field.ElnoRexArea;
                    YppAreaTotal += field.YppArea;
                }
            }

            // The totals have private setters that raise nothing, so each change is announced
            // here.
            RaisePropertyChanged(nameof(IsActiveTotal));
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
            RaisePropertyChanged(nameof(ElnoRexAreaTotal));
            RaisePropertyChanged(nameof(YppAreaTotal));
        }

        /// <summary>
        /// Each row decides its own visibility from the search text, owner pick and hide-empty
        /// flag; the owner list, visible rows and totals are then rebuilt in that order.
        /// </summary>
        private void FilterFields(string filterToIgnore = null)
        {
            foreach (var field in _fields)
            {
                field.Filter(_searchText, _selectedFieldOwner, hideEmpty: _hideEmptyFields);
            }
            // Runs after the row filter so the owner list reflects only rows still visible.
            UpdateFilters(filterToIgnore);
            RebuildVisibleFields();
            CalculateTotals();
        }

        /// <summary>
        /// Rebuilds the owner drop-down from the visible rows' owners without duplicates, unless
        /// owner filtering is the change being applied, and drops an owner pick that is no longer
        /// offered.
        /// </summary>
        private void UpdateFilters(string filterToIgnore = null)
        {
            // List-changed events are held off during the rebuild so the bound control is not
            // refreshed once per owner.
            if (filterToIgnore != "fieldowners")
            {
                FieldOwners.RaiseListChangedEvents = false;
                ViewModelBase_Manager.ClearBindingList(FieldOwners);
            }
            foreach (var field in _fields)
            {
                if (field.IsVisible)
                {
                    if (filterToIgnore != "fieldowners")
                    {
                        foreach (var o in field.FieldOwners)
                        {
                            if (!FieldOwners.Contains(o))
                            {
                                FieldOwners.Add(o);
                            }
                        }
                    }
                }
            }

            // The backing field is set directly instead of through the setter, so clearing a stale
            // owner does not start another filter pass.
            if (!FieldOwners.Contains(_selectedFieldOwner))
            {
                _selectedFieldOwner = null;
                RaisePropertyChanged(nameof(SelectedFieldOwner));
            }

            // Events are switched back on and one reset is raised so the control redraws the whole
            // list once.
            FieldOwners.RaiseListChangedEvents = true;
            FieldOwners.ResetBindings();
        }

        /// <summary>
        /// Only defers to the base disposal; no extra resources are released here.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}

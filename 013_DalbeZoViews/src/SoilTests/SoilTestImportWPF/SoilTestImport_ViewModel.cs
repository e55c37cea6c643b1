/*
 * Runs the soil test import screen. It holds the import settings (description, report date, N year
 * and the nitrate-summary flag) and enables the import button only when they are valid. It imports
 * a chosen file through an importer taken from the service provider, then copies the importer's
 * queued status messages into ImportLog. It also lists the JSON format files in a folder beside
 * the assembly, and it exposes commands that open format-detail or company tabs in TabbedView.
 * SetApp must run after construction, because it supplies the farm and the signed-in user that the
 * date conversion and the import depend on.
 */
using System.ComponentModel;
using System.Windows.Input;
using DalbeZo.Views.MainWPF;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;
using CropRecordsPCL;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using System.Collections.Concurrent;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;
using CropRecordsPCL.Models;
using System.IO;

namespace DalbeZo.Views.SoilTests.SoilTestImportWPF
{
	[SRDITransient]
    public class SoilTestImport_ViewModel : ViewModelBase
    {
        /// <summary>
        /// These navigators open tabs in TabbedView. The format-details one serves the fixed-name
        /// commands and the JSON format list, and the two company ones serve the automatic-import
        /// commands.
        /// </summary>
        private readonly CompanyAandLView_TabNavigator _companyAandLViewTabNavigator;
        private readonly CompanyEldafenView_TabNavigator _companyEldafenViewTabNavigator;
        private readonly SoilTestFormatDetails_Tab_Navigator _soilTestFormatDetailsTabNavigator;
        /// <summary>
        /// Used to resolve a SoilTestImporter at the moment each import runs.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Both stay null until SetApp, so the constructor's date handling runs with _farm still
        /// null.
        /// </summary>
        private ClientDeviceUser? _clientDeviceUser;
        private Farm_Desktop? _farm;
        /// <summary>
        /// The importer adds status messages here. They move into ImportLog only after the import
        /// returns or throws, so the log stays empty while an import runs.
        /// </summary>
        private readonly ConcurrentQueue<string> _statusMessages = new();		
        private bool _isImportButtonEnabled;	

        private string _importDescription = "";
        /// <summary>
        /// Derived from the report date by DefaultSoilTestNYear. While UseForNitrateSummaries is
        /// true, it must be 2000 or later for import to be enabled.
        /// </summary>
        private int _soilTestNYear;
        /// <summary>
        /// Both the SoilTestReportDate setter and DefaultSoilTestNYear write this field, so its
        /// value depends on which one ran last.
        /// </summary>
        private DateTime _soilTestReportDate = DateTime.Now;
        /// <summary>
        /// Starts true, so a new screen needs both a valid N year and a description before import
        /// is enabled.
        /// </summary>
        private bool _useForNitrateSummaries = true;

        public BindingList<string> ImportLog { get; } = new BindingList<string>();
        /// <summary>
        /// Filled by LoadSoftCodedFormats with one item for each JSON file that loads.
        /// </summary>
        public BindingList<SoftCodedFormatItem> SoftCodedFormats { get; } = new BindingList<SoftCodedFormatItem>();

        public SoilTestImport_ViewModel(IServiceProvider serviceProvider,
            CompanyAandLView_TabNavigator companyAandLViewTabNavigator,
            CompanyEldafenView_TabNavigator companyEldafenViewTabNavigator,
            SoilTestFormatDetails_Tab_Navigator soilTestFormatDetailsTabNavigator)
        {
            _companyAandLViewTabNavigator = companyAandLViewTabNavigator;
            _companyEldafenViewTabNavigator = companyEldafenViewTabNavigator;
            _soilTestFormatDetailsTabNavigator = soilTestFormatDetailsTabNavigator;
            _serviceProvider = serviceProvider;
            HeaderText = "Import Soil Tests";
            // Seeds the N year from the current time. The import button stays disabled because the
            // description is still empty.
            DefaultSoilTestNYear(DateTime.Now);
        }

        /// <summary>
        /// Every assignment re-evaluates the import button and raises a change notification, even
        /// when the value is the same.
        /// </summary>
        public string ImportDescription
        {
            get => _importDescription;
            set
            {
                _importDescription = value;
                UpdateImportButtonEnabled();
                RaisePropertyChanged(nameof(ImportDescription));
            }
        }

        /// <summary>
        /// Set both directly and from DefaultSoilTestNYear, so a change to the report date also
        /// re-evaluates the import button.
        /// </summary>
        public int SoilTestNYear
        {
            get => _soilTestNYear;
            set
            {
                _soilTestNYear = value;
                UpdateImportButtonEnabled();
                RaisePropertyChanged(nameof(SoilTestNYear));
            }
        }

        /// <summary>
        /// The setter is public, but UpdateImportButtonEnabled is the code here that sets it.
        /// </summary>
        public bool IsImportButtonEnabled
        {
            get => _isImportButtonEnabled;
            set
            {
                _isImportButtonEnabled = value;
                RaisePropertyChanged(nameof(IsImportButtonEnabled));
            }
        }

        public DateTime SoilTestReportDate
        {
            get => _soilTestReportDate;
            set
            {
                // DefaultSoilTestNYear converts the value to UTC for the farm, stores that result
                // and derives the N year from it. The next assignment then replaces the stored
                // date with the value as given. So the N year follows the converted date, while
                // the property returns the unconverted one.
                DefaultSoilTestNYear(value);
                _soilTestReportDate = value;
                RaisePropertyChanged(nameof(SoilTestReportDate));
            }
        }

        public bool UseForNitrateSummaries
        {
            get => _useForNitrateSummaries;
            set
            {
                // Turning the flag on recomputes the N year from the stored date. The date is
                // saved first and put back because DefaultSoilTestNYear overwrites the field with
                // its UTC conversion. The field is written directly, so SoilTestReportDate raises
                // no notification. Turning the flag off keeps the last N year, which the import
                // then ignores.
                if (value)
                {
                    var reportDate = _soilTestReportDate;
                    DefaultSoilTestNYear(reportDate);
                    _soilTestReportDate = reportDate;
                }
                _useForNitrateSummaries = value;
                UpdateImportButtonEnabled();
                RaisePropertyChanged(nameof(UseForNitrateSummaries));
            }
        }

        /// <summary>
        /// Each get builds a new command. The log is cleared before the dialog opens, so a cancel
        /// leaves only "Import Cancelled" in it. Exceptions from the dialog or the import are
        /// caught and reported in the log.
        /// </summary>
        public ICommand SoilTestImportCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    ImportLog.Clear();
                    try
                    {
                        // The filter's first entry lists the four accepted extensions, and the
                        // second allows any file.
                        var openFileDialog1 = new Microsoft.Win32.OpenFileDialog
                        {
                            Filter = "(*.csv,*.xls,*.xlsx,*.xml)|*.csv;*.xls;*.xlsx;*.xml|All Files(*.*)|*.*",
                            FileName = ""
                        };

                        // ShowDialog returns bool?, and only true counts as a chosen file, so both
                        // false and null log a cancel.
                        var result = openFileDialog1.ShowDialog();
                        if (result == true)
                            await ImportSoilTestAsync(openFileDialog1.FileName);
                        else
                            ImportLog.Add("Import Cancelled");
                    }
                    catch (Exception ex)
                    {
                        // Messages queued before the exception are moved into the log first, so
                        // they appear above the failure line.
                        while (_statusMessages.TryDequeue(out var pending))
                            ImportLog.Add(pending);
                        ImportLog.Add("Import Failed: " + ex.Message);
                    }
                });
            }
        }

        private void UpdateImportButtonEnabled()
        {
            // The condition reduces to: the flag is off, or the N year is 2000 or later. Example:
            // with a description of "X", the flag on and an N year of 1999, the button is
            // disabled. Switching the flag off enables it, and clearing the description disables
            // it either way.
            if ((_useForNitrateSummaries && _soilTestNYear >= 2000) || !_useForNitrateSummaries)
            {
                if (_importDescription.Length > 0)
                {
                    IsImportButtonEnabled = true;
                    return;
                }
            }

            IsImportButtonEnabled = false;
        }

        /// <summary>
        /// Converts the chosen date with the current _farm, which is null until SetApp runs. The
        /// result is stored in the field, and the N year is set through its property, so the import
        /// button is re-evaluated too.
        /// </summary>
        private void DefaultSoilTestNYear(DateTime selectedDate)
        {
            var reportDate = IFarm_Manager.FarmLocalTimeToUtc(selectedDate, _farm);
            _soilTestReportDate = reportDate;
            // The N year begins in month 6. A date in month 5 of year Y gives Y - 1, and a date in
            // month 6 gives Y.
            SoilTestNYear = _soilTestReportDate.Month >= 6 ? _soilTestReportDate.Year : _soilTestReportDate.Year - 1;
        }

        public override Type WPFViewType()
        {
            return typeof(SoilTestImport_View);
        }

        /// <summary>
        /// Must run before any import or automatic-import command, because _clientDeviceUser is set
        /// only here. Calling it again loads the format files again.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            _farm = App.NavigationState.Farm;
            _clientDeviceUser = App.NavigationState.ClientDeviceUser;
            // With a farm, the stored date is converted to farm local time; without one,
            // DateTime.UtcNow is used. The value goes through the SoilTestReportDate setter, so
            // the N year is derived again.
            SoilTestReportDate = _farm != null ? IFarm_Manager.ToFarmLocalTime(_soilTestReportDate, _farm) : DateTime.UtcNow;
            LoadSoftCodedFormats();
        }

        /// <summary>
        /// Any failure, such as a missing assembly directory, a missing folder or an unreadable
        /// listing, ends loading quietly and leaves the list as it was.
        /// </summary>
        private void LoadSoftCodedFormats()
        {
            try
            {
                // The formats folder is found relative to the executing assembly's directory, not
                // the current working directory.
                var exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (string.IsNullOrEmpty(exeDir))
                    return;

                var formatsDir = Path.Combine(exeDir, ImportSoftCodedPaths.FormatsDir);
                if (!Directory.Exists(formatsDir))
                    return;

                var loader = new FormatLoader();
                // Files whose names start with "constructed-" (in any letter case) are left out of
                // the list.
                var jsonFiles = Directory.GetFiles(formatsDir, "*.json")
                    .Where(f => !Path.GetFileName(f).StartsWith("constructed-", StringComparison.OrdinalIgnoreCase))
                    .ToList();

                foreach (var filePath in jsonFiles)
                {
                    try
                    {
                        // A file that fails to parse is skipped on its own, so the remaining files
                        // still load. The display name is the file name without its extension.
                        var format = loader.LoadFromFile(filePath);
                        var name = Path.GetFileNameWithoutExtension(filePath);
                        var capturedFormat = format;
                        // The command captures this iteration's format, so each list item opens
                        // the details of its own file.
                        var showCommand = new DelegateCommand(() => ShowSoftCodedFormatDetails(capturedFormat));
                        SoftCodedFormats.Add(new SoftCodedFormatItem(name, format, showCommand));
                    }
                    catch (Exception)
                    {
                        // Skip files that fail to load
                    }
                }
            }
            catch (Exception)
            {
                // Silently fail - no formats will be displayed
            }
        }

        private void ShowSoftCodedFormatDetails(SoilTestFormat format)
        {
            // Opens a details tab for the chosen parsed format, passing the current TabbedView.
            _soilTestFormatDetailsTabNavigator.DisplaySoftCodedFormatDetails(TabbedView, format);
        }

        public override void Dispose()
        {
            // The log is emptied through the manager before base disposal.
            ViewModelBase_Manager.ClearBindingList(ImportLog);
            base.Dispose();
        }

        /// <summary>
        /// Returns without logging if the chosen file no longer exists. Because the command cleared
        /// the log first, the log then stays empty.
        /// </summary>
        private async Task ImportSoilTestAsync(string filename)
        {
            if (!File.Exists(filename))
                return;

            // The importer receives an empty string when the test is not used for nitrate
            // summaries; otherwise it receives the N year as digits, so 2023 becomes "2023".
            var nYear = "";
            if (UseForNitrateSummaries)
                nYear = SoilTestNYear.ToString();

            // GetRequiredService throws if the type is not registered, and the command's catch
            // logs that exception.
            var soilTestImporter = _serviceProvider.GetRequiredService<CropRecordsClientDB.SoilTestImporter>();
            // This requires a signed-in user with a contact. A null user or contact throws, and
            // the command's catch reports the exception in the log.
            soilTestImporter.SetImportDetails(_statusMessages,
                _clientDeviceUser!.Contact!.Company, filename,
                ImportDescription, nYear, _soilTestReportDate, DateTime.Now);

            // Runs on the instance just configured. Queued messages are copied into the log in the
            // order they were queued, and a false result adds "Import Failed" after them.
            var test = await soilTestImporter.ImportSoilTestsAsync();
			string new_item = "";
			while (_statusMessages.TryDequeue(out new_item))
			{
				ImportLog.Add(new_item);
			}
			if (!test)
                ImportLog.Add("Import Failed");				
        }

        #region Navigation Commands

        /// <summary>
        /// Each getter builds a new DelegateCommand. It passes a fixed name string, together with
        /// the current TabbedView, to the format-details navigator. The strings are passed as
        /// written, so any change in spelling or spacing sends a different name.
        /// </summary>
        public ICommand AandLCommand1
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "A and L 1");
                });
            }
        }

        public ICommand AandLCommand2
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "A and L 2");
                });
            }
        }

        public ICommand AandLCommand3
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "A and L 3");
                });
            }
        }

        public ICommand AandLCommand4
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "A and L 4");
                });
            }
        }

        public ICommand AgSourceCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Ag Source");
                });
            }
        }

        public ICommand AgSource2Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Ag Source 2");
                });
            }
        }

        public ICommand EldafenCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Eldafen");
                });
            }
        }

        public ICommand EldafenWDepthCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "EldafenWDepth");
                });
            }
        }

        public ICommand APALCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "APAL");
                });
            }
        }

        public ICommand APAL2Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Numbered names are written both with and without a space before the digit,
                    // so each string is kept exactly as it appears.
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "APAL2");
                });
            }
        }

        public ICommand APAL3Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "APAL3");
                });
            }
        }

        public ICommand APAL4Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "APAL4");
                });
            }
        }

        public ICommand APAL5Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "APAL5");
                });
            }
        }

        public ICommand CSBPCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "CSBP");
                });
            }
        }

        public ICommand EFarmingSolutionsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "E Farming Solutions");
                });
            }
        }

        public ICommand ElementCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Element");
                });
            }
        }

        public ICommand Element2Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Element 2");
                });
            }
        }

        public ICommand HarrisCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Harris Laboratories");
                });
            }
        }

        public ICommand GreatSoilsAgriCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Great Soils Agri");
                });
            }
        }

        public ICommand MidwestLaboratoriesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Midwest Laboratories");
                });
            }
        }

        public ICommand ModusCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Modus");
                });
            }
        }

        public ICommand EvdaRaCommand1
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "EvdaRa 1");
                });
            }
        }

        public ICommand EvdaRaCommand2
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "EvdaRa 2");
                });
            }
        }

        public ICommand EvdaRaCommand3
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "EvdaRa 3");
                });
            }
        }

        public ICommand EvdaRaCommand4
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "EvdaRa 4");
                });
            }
        }

        public ICommand EvdaRaCommand5
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "EvdaRa 5");
                });
            }
        }

        public ICommand NutrientAdvantageCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Nutrient Advantage");
                });
            }
        }

        public ICommand NutriScanCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "NutriScan");
                });
            }
        }

        public ICommand NutriScan2Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "NutriScan2");
                });
            }
        }

        public ICommand NutriScan3Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "NutriScan3");
                });
            }
        }

        public ICommand NviroTekCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "NviroTek");
                });
            }
        }

        public ICommand PEIAnalyticalCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "PEI Analytical");
                });
            }
        }

        public ICommand RadicleAgronomicsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Radicle Agronomics");
                });
            }
        }

        public ICommand SASRI_A1Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "SASRI A1");
                });
            }
        }

        public ICommand SASRI_B1Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "SASRI B1");
                });
            }
        }

        public ICommand ServiTechCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "ServiTech");
                });
            }
        }

        public ICommand ServiTech2Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "ServiTech 2");
                });
            }
        }

        public ICommand SGSAgrifoodCommand1
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "SGS Agrifood 1");
                });
            }
        }

        public ICommand SGSAgrifoodCommand2
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "SGS Agrifood 2");
                });
            }
        }

        public ICommand SGSAgrifoodCommand3
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "SGS Agrifood 3");
                });
            }
        }

        public ICommand SGSNitrateTestCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "SGS Nitrate Test");
                });
            }
        }

        /// <summary>
        /// Unlike its neighbours, this property name has no Command suffix, but it is built the
        /// same way.
        /// </summary>
        public ICommand SGSSouthAfrica
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "SGS South Africa");
                });
            }
        }

        public ICommand SynergyAGCommand1
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Synergy AG 1");
                });
            }
        }

        public ICommand SynergyAGCommand2
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Synergy AG 2");
                });
            }
        }

        public ICommand SynergyAGCommand3
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Synergy AG 3");
                });
            }
        }

        /// <summary>
        /// The two automatic-import commands open company views instead of format details. They
        /// pass the signed-in user's company, so the ! operators only silence the compiler: a null
        /// user or contact throws when the command runs.
        /// </summary>
        public ICommand EldafenAutomaticImportCommand
        {
            get
            {
                return new DelegateCommand(() => { _companyEldafenViewTabNavigator.DisplayCompanyEldafenView(TabbedView, _clientDeviceUser!.Contact!.Company); });
            }
        }

        public ICommand AandLAutomaticImportCommand
        {
            get
            {
                return new DelegateCommand(() => { _companyAandLViewTabNavigator.DisplayCompanyAandLView(TabbedView, _clientDeviceUser!.Contact!.Company); });
            }
        }

        /// <summary>
        /// These last three open format details like the commands above; only the layout is on one
        /// line.
        /// </summary>
        public ICommand WaypointImportCommand
        {
            get
            {
                return new DelegateCommand(() => { _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Waypoint"); });
            }
        }

        public ICommand WardLaboratoriesImportCommand
        {
            get
            {
                return new DelegateCommand(() => { _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Ward Laboratories"); });
            }
        }

        public ICommand WardLaboratoriesV2ImportCommand
        {
            get
            {
                return new DelegateCommand(() => { _soilTestFormatDetailsTabNavigator.DisplaySoilTestFormatDetails(TabbedView, "Ward Laboratories V2"); });
            }
        }

        #endregion

    }

    /// <summary>
    /// One entry in the loaded-format list: the file-derived display name, the parsed format and
    /// the command that opens its details tab.
    /// </summary>
    public class SoftCodedFormatItem
    {
        public string DisplayName { get; }
        public SoilTestFormat Format { get; }
        public ICommand ShowDetailsCommand { get; }

        /// <summary>
        /// Stores all three arguments as given, with no checks.
        /// </summary>
        public SoftCodedFormatItem(string displayName, SoilTestFormat format, ICommand showDetailsCommand)
        {
            DisplayName = displayName;
            Format = format;
            ShowDetailsCommand = showDetailsCommand;
        }
    }
}

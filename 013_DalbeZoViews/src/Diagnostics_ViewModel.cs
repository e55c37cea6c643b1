/*
 * Main diagnostics page, made of commands that mostly open other diagnostic tools as tabs, plus
 * small inline utilities bound to text properties. The tab commands hand the inherited TabbedView
 * to an injected navigator, except for the Parquet and NetCdf viewers, which are opened through
 * static navigator methods. The utilities work out their outputs in commands or property setters.
 * They produce a SHA-1 of a chosen file, a SHA-256 of typed text, conversions between tick counts
 * and dates, and a random file of a requested size. IsDebug is read once from GlobalFlags when the
 * object is built.
 */
using System;
using System.IO;
using System.Windows;
using CropRecordsWPF;

using System.Windows.Input;

using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;


namespace DalbeZo.Views
{
    [SRDITransient]
    public class Diagnostics_ViewModel : ViewModelBase
    {

        private readonly DatabaseTiming_TabNavigator _databaseTimingTabNavigator;
        private readonly Grid_Analyzer_TabNavigator _gridAnalyzerTabNavigator;
        private readonly JwtTokenInspectorView_TabNavigator _jwtTokenInspectorViewTabNavigator;
        private readonly MobileDBImporterView_TabNavigator _mobileDBImporterViewTabNavigator;
        private readonly ShapeFile_Analyzer_TabNavigator _shapeFileAnalyzerTabNavigator;
        private readonly WPFControlsTestMenuView_TabNavigator _wpfControlsTestMenuViewTabNavigator;

        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly ReportsLauncher _reportsLauncher;

        private readonly DatabaseBrowser_TabNavigator _databaseBrowserTabNavigator;

        private bool _isDebug;

        /// <summary>
        /// Every navigator and service arrives through the constructor and is stored once; the
        /// navigators are used only when their commands run.
        /// </summary>
        public Diagnostics_ViewModel(CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            ReportsLauncher reportsLauncher,
            DatabaseBrowser_TabNavigator databaseBrowserTabNavigator,
            DatabaseTiming_TabNavigator databaseTimingTabNavigator,
            Grid_Analyzer_TabNavigator gridAnalyzerTabNavigator,
            JwtTokenInspectorView_TabNavigator jwtTokenInspectorViewTabNavigator,
            MobileDBImporterView_TabNavigator mobileDBImporterViewTabNavigator,
            ShapeFile_Analyzer_TabNavigator shapeFileAnalyzerTabNavigator,
            WPFControlsTestMenuView_TabNavigator wpfControlsTestMenuViewTabNavigator)
        {
            _databaseTimingTabNavigator = databaseTimingTabNavigator;
            _gridAnalyzerTabNavigator = gridAnalyzerTabNavigator;
            _jwtTokenInspectorViewTabNavigator = jwtTokenInspectorViewTabNavigator;
            _mobileDBImporterViewTabNavigator = mobileDBImporterViewTabNavigator;
            _shapeFileAnalyzerTabNavigator = shapeFileAnalyzerTabNavigator;
            _wpfControlsTestMenuViewTabNavigator = wpfControlsTestMenuViewTabNavigator;

            HeaderText = "Diagnostics";

            // Read only here, so the property does not follow later changes to GlobalFlags unless
            // something sets IsDebug again.
            IsDebug = GlobalFlags.IsDebug();

            // App comes straight from the constructor argument, so this view model has no separate
            // SetApp step.
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _reportsLauncher = reportsLauncher;
            _databaseBrowserTabNavigator = databaseBrowserTabNavigator;
        }


        // overrides
        public override Type WPFViewType()
        {
            return typeof(Diagnostics_View);
        }


        public bool IsDebug
        {
            get { return _isDebug; }
            set { _isDebug = value; RaisePropertyChanged(nameof(IsDebug)); }
        }

        /// <summary>
        /// Each command getter builds a new DelegateCommand whose body runs when the view invokes
        /// it.
        /// </summary>
        public ICommand TestLaunchingPDFFileSelectPDFCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The dialog has no filter, so any chosen path is passed to the reports
                    // launcher; cancelling does nothing.
                    var dlg = new Microsoft.Win32.OpenFileDialog();

                    // Show open file dialog box
                    bool? result = dlg.ShowDialog();

                    if (result == true)
                    {
                        _reportsLauncher.LaunchPDF(dlg.FileName);
                    }
                }
                );
            }
        }



        public ICommand DatabaseBrowserCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Each tab command forwards the inherited TabbedView to its navigator and does
                    // nothing else.
                    _databaseBrowserTabNavigator.Display_DatabaseBrowser(TabbedView);
                }
                );
            }
        }


        public ICommand DatabaseTimingCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _databaseTimingTabNavigator.Display_DatabaseTiming(TabbedView);
                }
                );
            }
        }


        public ICommand MapsTestingCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                }
                );
            }
        }


        public ICommand MobileDBImporterCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _mobileDBImporterViewTabNavigator.DisplayMobileDBImporterView(TabbedView);
                }
                );
            }
        }


        public ICommand ShapeFileAnalyzerCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _shapeFileAnalyzerTabNavigator.Display_ShapeFileAnlayzer(TabbedView);
                }
                );
            }
        }
        public ICommand GridFileAnalyzerCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _gridAnalyzerTabNavigator.Display_GridAnalyzer(TabbedView);
                }
                );
            }
        }

        public ICommand ParquetFileViewerCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Unlike the other tools, the Parquet viewer is reached through a static
                    // method on its navigator type, not an injected instance.
                    Parquet_Viewer_TabNavigator.Display_ParquetViewer(TabbedView);
                }
                );
            }
        }
        public ICommand NetCdfFileViewerCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Also opened through a static navigator method, with no injected instance.
                    NetCdf_Viewer_TabNavigator.Display_NetCdfViewer(TabbedView);
                }
                );
            }
        }

        public ICommand WPFControlsTestCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _wpfControlsTestMenuViewTabNavigator.DisplayWPFControlsTestMenuView(TabbedView);
                }
                );
            }
        }



        #region SRDB Checksum Commands
        private string sha1ChecksumResult = "";
        public string Sha1ChecksumResult
        {
            get { return sha1ChecksumResult; }
            set { sha1ChecksumResult = value; RaisePropertyChanged(nameof(Sha1ChecksumResult)); }
        }

        public ICommand SHA1ChecksumCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                    Nullable<bool> result = dlg.ShowDialog();
                    // Only a confirmed dialog changes the result. A path that exists gets its
                    // SHA-1 from CRFileIO, a path that no longer exists clears the result, and
                    // cancelling leaves the previous checksum on screen.
                    if (result == true)
                    {
                        string filename = dlg.FileName;
                        if (File.Exists(filename))
                        {
                            var fileIO = new CropRecordsClientDB.Files.CRFileIO();
                            // The checksum routine takes the path wrapped in FilePathApp, not as a
                            // plain string.
                            var FilePathApp = new FilePathApp(filename);
                            this.Sha1ChecksumResult = fileIO.SHA1CHecksum(FilePathApp);
                        }
                        else
                        {
                            this.Sha1ChecksumResult = "";
                        }
                    }
                }
                );
            }

        }

        #endregion // SRDB Checksum Commands

        #region Password Sha256 Commands

        private string passwordText = "";
        public string PasswordText
        {
            get { return passwordText; }
            set
            {
                passwordText = value;
                RaisePropertyChanged(nameof(PasswordText));
                // The hash is recomputed in the setter after the text's own change notification,
                // so Passwordsha256 always matches the latest value assigned to PasswordText.
                Passwordsha256 = Sha256_Helper.ToSha256(passwordText);
            }
        }

        private string passwordsha256 = "";
        public string Passwordsha256
        {
            get { return passwordsha256; }
            set { passwordsha256 = value; RaisePropertyChanged(nameof(Passwordsha256)); }
        }
        #endregion // Password Sha256 Commands

        #region Ticks to date time commands
        private string utcTicks = "";
        public string UTCTicks
        {
            get { return utcTicks; }
            set
            {
                utcTicks = value; RaisePropertyChanged(nameof(UTCTicks));

                long utcTicksValue = 0;
                // Double quotes are stripped so that a tick count copied with its JSON quotes
                // still parses. Text that fails to parse clears all five result properties.
                if (long.TryParse(utcTicks.Replace("\"", ""), out utcTicksValue))
                {
                    // new DateTime(ticks) has an unspecified kind, and ToLocalTime treats that
                    // kind as UTC, so the input is read as a UTC tick count. For example,
                    // 638396640000000000 is midnight on 1 January 2024 UTC, shown here in local
                    // time.
                    DateTime newDateTime = new DateTime(utcTicksValue);
                    // The time is formatted with seven fractional digits, the full 100-nanosecond
                    // resolution of a tick, so no part of the input is hidden.
                    ResultDate = newDateTime.ToLocalTime().ToLongDateString() + " " + newDateTime.ToLocalTime().ToString("HH:mm:ss.fffffff") + " Local Time";
                    // The shifted values come back as tick counts that can be pasted back in. One
                    // hour adds 36,000,000,000 ticks and one day adds 864,000,000,000, since a
                    // tick is 100 nanoseconds.
                    ResultDatePlusOneHour = newDateTime.AddHours(1).Ticks.ToString();
                    ResultDateMinusOneHour = newDateTime.AddHours(-1).Ticks.ToString();
                    ResultDatePlusOneDay = newDateTime.AddDays(1).Ticks.ToString();
                    ResultDateMinusOneDay = newDateTime.AddDays(-1).Ticks.ToString();
                }
                else
                {
                    ResultDate = "";
                    ResultDatePlusOneHour = "";
                    ResultDateMinusOneHour = "";
                    ResultDatePlusOneDay = "";
                    ResultDateMinusOneDay = "";
                }
            } 
        }

        /// <summary>
        /// Long local date plus the time to seven fractional digits, followed by " Local Time"; it
        /// is empty when UTCTicks does not parse.
        /// </summary>
        private string resultDate = "";
        public string ResultDate
        {
            get { return resultDate; }
            set { resultDate = value; RaisePropertyChanged(nameof(ResultDate)); }
        }

        private string _resultDatePlusOneHour = "";
        public string ResultDatePlusOneHour
        {
            get { return _resultDatePlusOneHour; }
            set { _resultDatePlusOneHour = value; RaisePropertyChanged(nameof(ResultDatePlusOneHour)); }
        }

        private string resultDateMinusOneHour = "";
        public string ResultDateMinusOneHour
        {
            get { return resultDateMinusOneHour; }
            set { resultDateMinusOneHour = value; RaisePropertyChanged(nameof(ResultDateMinusOneHour)); }
        }

        private string resultDatePlusOneDay = "";
        public string ResultDatePlusOneDay
        {
            get { return resultDatePlusOneDay; }
            set { resultDatePlusOneDay = value; RaisePropertyChanged(nameof(ResultDatePlusOneDay)); }
        }

        private string resultDateMinusOneDay = "";
        public string ResultDateMinusOneDay
        {
            get { return resultDateMinusOneDay; }
            set { resultDateMinusOneDay = value; RaisePropertyChanged(nameof(ResultDateMinusOneDay)); }
        }

        /// <summary>
        /// Size text read by CreateRandomFileCommand. It defaults to "1" and is parsed only when
        /// the command runs.
        /// </summary>
        private string randomFileSize = "1";
        public string RandomFileSize
        {
            get { return randomFileSize; }
            set { randomFileSize = value; RaisePropertyChanged(nameof(RandomFileSize)); }
        }
        #endregion // Ticks to date time commands

        #region Ticks to Local and UTC Date

        public ICommand GetCurrentUTCTicksCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Stores the ticks of the current UTC time; for example, midnight on 1 January
                    // 2024 UTC gives 638396640000000000.
                    CurrentUTCTicks = DateTime.UtcNow.Ticks.ToString();
                }
                );
            }

        }
        /// <summary>
        /// Holds the last value from GetCurrentUTCTicksCommand; it is a plain settable string, so a
        /// binding can also overwrite it.
        /// </summary>
        private string currentUTCTicks = "";
        public string CurrentUTCTicks
        {
            get { return currentUTCTicks; }
            set
            {
                currentUTCTicks = value;
                RaisePropertyChanged(nameof(CurrentUTCTicks));
            }
        }

        /// <summary>
        /// Tick count of the picked date read as local time; it is set only from the
        /// TicksForDateDate setter.
        /// </summary>
        private string ticksForDate_Local = "";
        public string TicksForDate_Local
        {
            get { return ticksForDate_Local; }
            set { ticksForDate_Local = value; RaisePropertyChanged(nameof(TicksForDate_Local)); }
        }

        /// <summary>
        /// Tick count of the same moment after conversion to UTC, also set only from the
        /// TicksForDateDate setter.
        /// </summary>
        private string ticksForDate_UTC = "";
        public string TicksForDate_UTC
        {
            get { return ticksForDate_UTC; }
            set { ticksForDate_UTC = value; RaisePropertyChanged(nameof(TicksForDate_UTC)); }
        }

        private DateTime ticksForDateDate = DateTime.Now;
        public DateTime TicksForDateDate
        {
            get { return ticksForDateDate; }
            set
            {
                ticksForDateDate = value; 
                RaisePropertyChanged(nameof(TicksForDateDate));

                // The picked value is rebuilt to whole seconds with a Local kind. Any fraction of
                // a second is dropped, so both tick outputs are multiples of 10,000,000. The Local
                // kind makes ToUniversalTime apply the machine's time zone offset.
                DateTime dateTimeLocal = new DateTime(ticksForDateDate.Year, ticksForDateDate.Month, ticksForDateDate.Day, ticksForDateDate.Hour, ticksForDateDate.Minute, ticksForDateDate.Second, DateTimeKind.Local);
                DateTime dateTimeUTC = dateTimeLocal.ToUniversalTime();

                // In a zone two hours ahead of UTC, the UTC tick count comes out 72,000,000,000
                // lower than the local one.
                TicksForDate_Local = dateTimeLocal.Ticks.ToString();
                TicksForDate_UTC = dateTimeUTC.Ticks.ToString();
            }
        }
        #endregion // Ticks to Local and UTC Date


        #region Random File Commands

        public ICommand CreateRandomFileCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {

                    long fileSize = 1;
                    // A size that does not parse skips the save dialog entirely. A parsed size and
                    // the chosen path go to Files.CreateRandomFileOfSizeMB, and cancelling the
                    // dialog creates nothing.
                    if (long.TryParse(randomFileSize, out fileSize))
                    {
                        Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                        Nullable<bool> result = dlg.ShowDialog();
                        if (result == true)
                        {
                            string filename = dlg.FileName;
                            CropRecordsPCL.Helper.Files.CreateRandomFileOfSizeMB(fileSize, filename);
                        }
                    }
                }
                );
            }

        }
        #endregion // Random File Commands
        
        public ICommand InspectJwtTokenCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Forwards TabbedView to the JWT inspector navigator in the same way as the
                    // other tab commands.
                    _jwtTokenInspectorViewTabNavigator.DisplayJwtTokenInspectorView(TabbedView);
                }
                );
            }
        }
    }
}

/*
 * Backs a troubleshooting screen that runs three checks when the user starts the tests. It checks
 * whether the file sync service log file exists, shows which netstat lines contain 5000, and lists
 * the stored file sync filters with their company, farm and field IDs turned into names. Each
 * check writes its outcome into bound properties, and their flags show or hide the matching part
 * of the view. StartTestsCommand resets those flags first, runs the log and netstat checks
 * synchronously, and then awaits the filter listing. SetApp stores the company database info and
 * sets the header text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.FileSync.FileSyncSpeedTest;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.S3;
using CropRecordsWPF;
using Environment = System.Environment;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    [SRDITransient]
    public class User_FileSync_TroubleShooting_View_ViewModel : ViewModelBase
    {
        #region Private Fields
        /// <summary>
        /// Set by SetApp from the user's company.
        /// </summary>
        private DBInfo? _dbinfo;
        private ClientDeviceUser _clientDeviceUser;
        private readonly IFileSyncFileFilterRepository _fileSyncFileFilterRepository;
        private readonly IFarmRepository _farmRepository;
        private readonly IFieldRepository _fieldRepository;
        private readonly ICompanyRepository _companyRepository;
        #endregion

        #region Public Properties

        /// <summary>
        /// Rows for the filter grid; they are cleared and rebuilt on each test run.
        /// </summary>
        public BindingList<FilterRow> FileSyncFilters { get; set; } = new BindingList<FilterRow>();

        public override Type WPFViewType() => typeof(User_FileSync_TroubleShooting_View);

        public string CompanyName { get { return companyName; } }

        string companyName = "";

        private string _serviceStatus = "";

        public string ServiceStatus
        {
            get => _serviceStatus;
            set
            {
                _serviceStatus = value;
                RaisePropertyChanged("ServiceStatus");
            }
        }

        /// <summary>
        /// The log check sets exactly one of this flag and CouldNotFindServiceLogs to true.
        /// </summary>
        private bool _foundServiceLogs = false;

        public bool FoundServiceLogs
        {
            get => _foundServiceLogs; 
            set
            {
                _foundServiceLogs = value;
                RaisePropertyChanged("FoundServiceLogs");
            }
        }

        private string _serviceLogsPath = "";
        public string ServiceLogsPath
        {
            get => _serviceLogsPath;
            set
            {
                _serviceLogsPath = value;
                RaisePropertyChanged("ServiceLogsPath");
            }
        }

        /// <summary>
        /// The netstat check sets either this flag, with its output, or ShowNetstatTestError, with
        /// the exception text.
        /// </summary>
        private bool _showNetstatTest = false;
        public bool ShowNetstatTest
        {
            get => _showNetstatTest;
            set
            {
                _showNetstatTest = value;
                RaisePropertyChanged("ShowNetstatTest");
            }
        }

        private bool _showNetstatTestError = false;
        public bool ShowNetstatTestError
        {
            get => _showNetstatTestError;
            set
            {
                _showNetstatTestError = value;
                RaisePropertyChanged("ShowNetstatTestError");
            }
        }

        private bool _couldNotFindServiceLogs = false;
        public bool CouldNotFindServiceLogs
        {
            get => _couldNotFindServiceLogs;
            set
            {
                _couldNotFindServiceLogs = value;
                RaisePropertyChanged("CouldNotFindServiceLogs");
            }
        }

        private string _netStatTestFailedErrorMessage = "";
        public string NetStatTestFailedErrorMessage
        {
            get => _netStatTestFailedErrorMessage;
            set
            {
                _netStatTestFailedErrorMessage = value;
                RaisePropertyChanged("NetStatTestFailedErrorMessage");
            }
        }

        private string _netStatTestResult = "";
        public string NetStatTestResult
        {
            get => _netStatTestResult;
            set
            {
                _netStatTestResult = value;
                RaisePropertyChanged("NetStatTestResult");
            }
        }


        private bool _showFileSyncFilters = false;
        public bool ShowFileSyncFilters
        {
            get => _showFileSyncFilters;
            set
            {
                _showFileSyncFilters = value;
                RaisePropertyChanged("ShowFileSyncFilters");
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the dependencies for later use by the commands.
        /// </summary>
        public User_FileSync_TroubleShooting_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IFileSyncFileFilterRepository fileSyncFileFilterRepository, IFarmRepository farmRepository, IFieldRepository fieldRepository, ICompanyRepository companyRepository)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _fileSyncFileFilterRepository = fileSyncFileFilterRepository;
            _farmRepository = farmRepository;
            _fieldRepository = fieldRepository;
            _companyRepository = companyRepository;
        }

        #endregion

        #region Public Methods

        public void SetApp(IFileSyncService_IPCClient fileSyncService_Client)
        {
            // The company comes from the user's contact, not from an argument.
            Company? company = _clientDeviceUser.Contact.Company;
            _dbinfo = company.DBInfo;
            HeaderText = $"File Sync TroubleShooting";
        }

        #endregion

        #region Commands

        public ICommand StartTestsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Clears the results of any earlier run so a rerun starts from a blank view.
                    // The netstat error text is not cleared, but its visibility flag is.
                    FoundServiceLogs = false;
                    ServiceLogsPath = "";
                    NetStatTestResult = "";
                    ShowNetstatTest = false;
                    ShowNetstatTestError = false;
                    CouldNotFindServiceLogs = false;
                    CheckForServiceLogs();
                    RunNetStatTest();
                    await GetFarmsAndFieldsExcludedFromFileSync();
                });
            }
        }

        /// <summary>
        /// The log is looked for in a CropRecords folder under the machine-wide application data
        /// folder. The path is shown whether or not the file is found.
        /// </summary>
        private void CheckForServiceLogs()
        {
            string programDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CropRecords", "CropRecordsFileSyncServiceLog.txt");
            ServiceLogsPath = programDataPath;
            if (File.Exists(programDataPath))
            {
                FoundServiceLogs = true;
            }
            else
            {
                CouldNotFindServiceLogs = true;
            }
        }

        public ICommand ViewServiceLogsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // With shell execute, the file opens in whatever program the system associates
                    // with it.
                    System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = ServiceLogsPath, UseShellExecute = true });
                });
            }
        }

        /// <summary>
        /// Runs cmd with netstat piped to find, so only lines containing the text 5000 are kept;
        /// that covers port 5000 but also any other field with those digits. The call blocks until
        /// the process exits. If the process can't be started, the exception is shown through the
        /// error flag and text instead of being thrown.
        /// </summary>
        private void RunNetStatTest()
        {
            try
            {
                var p = new System.Diagnostics.Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.Arguments = "/c netstat -na | find \"5000\"";
                p.Start();

                string output = p.StandardOutput.ReadToEnd();
                string err = p.StandardError.ReadToEnd();

                p.WaitForExit();

                // An empty output still shows the netstat section, which then means no matching
                // lines.
                ShowNetstatTest = true;
                NetStatTestResult = output;
            }
            catch (Exception e)
            {
                NetStatTestFailedErrorMessage = e.ToString();
                ShowNetstatTestError = true;
            }
        }

        /// <summary>
        /// Each stored filter's IDs are turned into display names. MatchAnyGuid gives "Any",
        /// Guid.Empty gives an empty name without a lookup, and any other ID is looked up in its
        /// repository, giving an empty name if it is not found. For example, a filter with a
        /// MatchAnyGuid company, a known farm ID and an empty field ID shows as "Any", that farm's
        /// name and a blank field.
        /// </summary>
        private async Task GetFarmsAndFieldsExcludedFromFileSync()
        {
            // Clearing first keeps repeated runs from adding the same rows twice.
            FileSyncFilters.Clear();
            var filters = await _fileSyncFileFilterRepository.FileSyncFileFilters();
            foreach (var filter in filters)
            {
                // get names for companyID, farmID and fieldID

                string companyName = "";
                if (filter.CompanyID == FileSyncConstants.MatchAnyGuid)
                {
                    companyName = "Any";
                }
                else
                {
                    var company = filter.CompanyID != Guid.Empty ? _companyRepository.GetByID(filter.CompanyID) : null;
                    companyName = company != null ? company.CompanyName : "";
                }

                string farmName = "";
                if (filter.FarmID == FileSyncConstants.MatchAnyGuid)
                {
                    farmName = "Any";
                }
                else
                {
                    var farm = filter.FarmID != Guid.Empty ? _farmRepository.GetByID(filter.FarmID) : null;
                    farmName = farm != null ? farm.FarmName : "";
                }


                string fieldName = "";
                if (filter.FieldID == FileSyncConstants.MatchAnyGuid)
                {
                    fieldName = "Any";
                }
                else
                {
                    var field = filter.FieldID != Guid.Empty ? _fieldRepository.GetByID(filter.FieldID) : null;
                    fieldName = field != null ? field.FieldName : "";
                }


                FileSyncFilters.Add(new FilterRow()
                {
                    Company = companyName,
                    Farm = farmName,
                    Field = fieldName,
                    Filter = filter.Filter,
                    FilterType = filter.FilterType,
                    Description = filter.Description
                });
            }
            // The grid is shown once the list is built, even when it has no rows.
            ShowFileSyncFilters = true;
        }

        #endregion
    }

    /// <summary>
    /// A display-only row for the filter grid; every value is text, with the IDs already resolved
    /// to names.
    /// </summary>
    public class FilterRow
    {
        public string Company { get; set; }
        public string Farm { get; set; }
        public string Field { get; set; }
        public string Filter { get; set; }
        public string FilterType { get; set; }
        public string Description { get; set; }
    }
}

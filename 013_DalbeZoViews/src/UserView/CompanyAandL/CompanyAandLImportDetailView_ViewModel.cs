/*
 * Shows the details of one A&L soil-test import for a company and lets the user retry its failed
 * items. SetApp stores the company and import id, sets the header, and starts the detail load. The
 * detail load and the retry both run their server request on the thread pool and then continue on
 * the synchronization context captured when they were called. That continuation sets the local
 * import date and the status text, and rebuilds SoilTests from the failed items only. Each
 * operation has a busy flag that is raised before the request and lowered in the continuation, so
 * calls should start on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Newtonsoft.Json;

namespace DalbeZo.Views.UserView.CompanyAandL
{
    [SRDITransient]
    public class CompanyAandLImportDetailView_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// This is set by SetApp. Both server calls read its CompanyID, so neither may run before
        /// SetApp.
        /// </summary>
        private Company _company;

        public override Type WPFViewType() { return typeof(CompanyAandLImportDetailView); }

        public string CompanyName { get { return _companyName; } }
        public string ImportDate
        {
            get { return _importDate; }
            set { _importDate = value; RaisePropertyChanged("ImportDate"); }
        }

        public string ImportStatus
        {
            get { return _importStatus; }
            set { _importStatus = value; RaisePropertyChanged("ImportStatus"); }
        }

        public bool Loaded { 
            get { return _loaded; } 
            set { _loaded = value; RaisePropertyChanged("Loaded"); }
        }

        /// <summary>
        /// True while a detail request is pending. It is lowered on every path, including a null
        /// result or a failed request.
        /// </summary>
        public bool GettingImportDetailsFromServer
        {
            get { return _gettingImportDetailsFromServer; }
            set { _gettingImportDetailsFromServer = value; RaisePropertyChanged("GettingImportDetailsFromServer"); }
        }

        /// <summary>
        /// True while a retry request is pending, and lowered in the retry continuation whatever
        /// the outcome.
        /// </summary>
        public bool RetryingAandLImport
        {
            get { return _retryingAandLImport; }
            set { _retryingAandLImport = value; RaisePropertyChanged("RetryingAandLImport"); }
        }

        bool _loaded = false;
        bool _gettingImportDetailsFromServer = false;
        bool _retryingAandLImport = false;

        /// <summary>
        /// Stays Guid.Empty until SetApp supplies the import to load.
        /// </summary>
        Guid _companyAandLSamplesImportID = Guid.Empty;
        string _companyName = "";
        string _importDate = "";
        string _importStatus = "";
        /// <summary>
        /// Lists only the soil tests that failed to import; successful tests never appear here.
        /// </summary>
        public BindingList<CompanyAandLImportDetailSoilTestView_ViewModel> SoilTests { get; set; } = new BindingList<CompanyAandLImportDetailSoilTestView_ViewModel>();

        public CompanyAandLImportDetailView_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        /// <summary>
        /// The fields are assigned before GetCompanyAandLImportDetails because that method reads
        /// the company and import id.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company, Guid companyAandLSamplesImportID)
        {
            App = app;
            _company = company;

            base.HeaderText = "A&L Import";

            _companyName = company.CompanyName;
            _companyAandLSamplesImportID = companyAandLSamplesImportID;

            GetCompanyAandLImportDetails();
        }

        public void GetCompanyAandLImportDetails()
        {
            // Clearing before the request removes the previous rows while the new load is pending.
            ViewModelBase_Manager.ClearBindingList(SoilTests);

            GettingImportDetailsFromServer = true;
            // Captured by both lambdas. It is written on the pool thread and read only in the
            // continuation, which runs after that task ends.
            GetCompanyAandLImportDetailsResultDTO result = null;
            // If the request throws, the task faults but the continuation still runs, because no
            // continuation option limits it. With result still null, only the busy flag is reset.
            Task.Run(async () => {
                result = await GetCompanyAandLImportDetailsRequest.GetCompanyAandLImportDetails(_serverConnection, _company.CompanyID, _companyAandLSamplesImportID);
            }).ContinueWith((t) => {
                // On a null or error result, the date, status and rows from before are left
                // untouched.
                if (result != null && !result.Errors)
                {
                    GetCompanyAandLImportDetailsResultDTO r = result;

                    // ImportDateTicks is read as UTC ticks and shown in local time, e.g. ticks for
                    // 14:00 UTC show as 09:00 on a UTC-5 machine. The "HH" format gives a 24-hour
                    // clock.
                    DateTime importLocalDateTime = new DateTime(r.ImportDateTicks, DateTimeKind.Utc);
                    importLocalDateTime = importLocalDateTime.ToLocalTime();
                    ImportDate = importLocalDateTime.ToString("MMM dd, yyyy HH:mm:ss");

                    // Resolves to the overload taking GetCompanyAandLImportDetailsResultDTO, which
                    // passes Processed and both counts to the three-argument version.
                    ImportStatus = GetImportStatus(r);

                    var resultsDict = r.ResultsJson == null ? null : JsonConvert.DeserializeObject<List<ExpandoObject>>(r.ResultsJson);
                    // Clearing again on the UI thread, just before filling, leaves only this
                    // response's rows in the list.
                    ViewModelBase_Manager.ClearBindingList(SoilTests);

                    // Add the failed results
                    if (!string.IsNullOrEmpty(r.FailedItemsJson))
                    {
                        // Only the ImportErrors list of the failed-items payload is shown; a
                        // null or empty string means there are no failures, and the deserialize
                        // step is skipped.
                        var failedDict = JsonConvert.DeserializeObject<ImportAandLResults>(r.FailedItemsJson);

                        // When the JSON yields null or no ImportErrors, an empty collection is
                        // used, so the loop runs zero times.
                        foreach (ImportAandLSoilTestResult importAndLSoilTestResult in failedDict?.ImportErrors ?? new())
                        {
                            CompanyAandLImportDetailSoilTestView_ViewModel vm = new CompanyAandLImportDetailSoilTestView_ViewModel();
                            // Each row receives the app and its own failed test result to display.
                            vm.SetApp(App, importAndLSoilTestResult);

                            SoilTests.Add(vm);
                        }
                    }
                }

                // Reached on every path through the continuation, so the busy indicator always
                // clears.
                GettingImportDetailsFromServer = false;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static string GetImportStatus(ServerSync_GetCompanyAandLImportDetailsResult_V1 import)
        {
            if (import.Processed)
            {
                return $"JalmeDor imported the soil tests - {import.NumberImported} Succeeded, {import.NumberFailed} Failed";
            }
            else
            {
                return "JalmeDor is importing the soil tests";
            }
        }

        /// <summary>
        /// Each read returns a new command that starts a retry of the failed items for this import.
        /// </summary>
        public ICommand RetryFailedImportsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    RetryAandLImport();
                });
            }
        }

        /// <summary>
        /// Unlike the detail load, this does not clear SoilTests before the request, so the old
        /// rows stay visible until the response arrives. The retry response is then applied the
        /// same way: date, status and failed rows.
        /// </summary>
        public void RetryAandLImport()
        {
            RetryingAandLImport = true;
            RetryAandLImportResultDTO result = null;
            Task.Run(async () => {
                result = await RetryAandLImportRequest.RetryAandLImport(_serverConnection, _company.CompanyID, _companyAandLSamplesImportID);
            }).ContinueWith((t) => {
                // On a null or error result, the previous date, status and rows remain on screen.
                if (result != null && !result.Errors)
                {
                    // Same UTC-to-local conversion and 24-hour format as the detail load, so both
                    // paths display dates alike.
                    DateTime importLocalDateTime = new DateTime(result.ImportDateTicks, DateTimeKind.Utc);
                    importLocalDateTime = importLocalDateTime.ToLocalTime();
                    ImportDate = importLocalDateTime.ToString("MMM dd, yyyy HH:mm:ss");

                    // Resolves to the overload taking RetryAandLImportResultDTO.
                    ImportStatus = GetImportStatus(result);

                    var resultsDict = result.ResultsJson == null ? null : JsonConvert.DeserializeObject<List<ExpandoObject>>(result.ResultsJson);
                    // Rows are cleared only once a valid response exists, then rebuilt from its
                    // failed items.
                    ViewModelBase_Manager.ClearBindingList(SoilTests);

                    // Add the failed results
                    if (!string.IsNullOrEmpty(result.FailedItemsJson))
                    {
                        var failedDict = JsonConvert.DeserializeObject<ImportAandLResults>(result.FailedItemsJson);

                        foreach (ImportAandLSoilTestResult importAndLSoilTestResult in failedDict?.ImportErrors ?? new())
                        {
                            CompanyAandLImportDetailSoilTestView_ViewModel importAndLSoilTestView_ViewModel = new CompanyAandLImportDetailSoilTestView_ViewModel();
                            importAndLSoilTestView_ViewModel.SetApp(App, importAndLSoilTestResult);

                            SoilTests.Add(importAndLSoilTestView_ViewModel);
                        }
                    }
                }

                // Reset on every path, including a faulted request where result stays null.
                RetryingAandLImport = false;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static string GetImportStatus(GetCompanyAandLImportDetailsResultDTO import)
        {
            return GetImportStatus(import.Processed, import.NumberImported, import.NumberFailed);
        }

        private static string GetImportStatus(RetryAandLImportResultDTO import)
        {
            return GetImportStatus(import.Processed, import.NumberImported, import.NumberFailed);
        }

        /// <summary>
        /// Builds the status text. With processed true, 12 imported and 3 failed, the text ends "-
        /// 12 Succeeded, 3 Failed". With processed false, the counts are ignored and the
        /// in-progress text is returned.
        /// </summary>
        private static string GetImportStatus(bool processed, long numberImported, long numberFailed)
        {
            if (processed)
            {
                return $"JalmeDor imported the soil tests - {numberImported} Succeeded, {numberFailed} Failed";
            }
            else
            {
                return "JalmeDor is importing the soil tests";
            }
        }

        /// <summary>
        /// Clears the soil test rows before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(SoilTests);

            base.Dispose();
        }
    }
}

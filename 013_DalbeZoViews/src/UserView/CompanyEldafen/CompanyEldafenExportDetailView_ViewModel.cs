/*
 * Loads and shows the state of one samples export for a company. SetApp records the company and
 * export ID and starts GetCompanyEldafenExportDetails. RetryFailedExportsCommand runs
 * RetryEldafenImport, which asks the server to retry and renders the reply the same way. Both
 * methods send their request on a thread-pool task and handle the reply in a continuation on the
 * caller's synchronization context, so they must be called from the UI thread, and the
 * continuation may then touch bound properties and SoilTests directly. The reply's status fields
 * become one ExportStatus sentence, its UTC ticks become a local ExportDate, and its failed-items
 * JSON becomes one child row per import error.
 */
namespace DalbeZo.Views.UserView.CompanyEldafen
{
    using CropRecordsPCL;
    using CropRecordsPCL.ServerConnection;

    using System;
    using System.Collections.Generic;
    using System.Security.Policy;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using CropRecordsClientDB;

    using CropRecordsWPF;


    [SRDITransient]
    public class CompanyEldafenExportDetailView_ViewModel : ViewModelBase
    {
        #region Construction and application initialization

        /// <summary>
        /// Stays Guid.Empty until SetApp supplies the export to show; both server calls send this
        /// value.
        /// </summary>
        private Guid companyEldafenSamplesExportID = Guid.Empty;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        private CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;
        private CropRecordsClientDB.Company _company;

        private string _companyName = "";
        private string _exportDate = "";
        private string _exportStatus = "";

        /// <summary>
        /// Holds one child view model per failed import item; it is cleared before each details
        /// load, in each continuation and on Dispose.
        /// </summary>
        public BindingList<CompanyEldafenExportDetailSoilTestView_ViewModel> SoilTests { get; set; } = new BindingList<CompanyEldafenExportDetailSoilTestView_ViewModel>();

        /// <summary>
        /// This constructor is used by the IOC/SR-DI to wire up our dependancies.
        /// </summary>
        /// <param name="clientDeviceUser"></param>
        /// <param name="serverConnection"></param>
        public CompanyEldafenExportDetailView_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        public override Type WPFViewType() { return typeof(CompanyEldafenExportDetailView); }

        /// <summary>
        /// Order matters: the company and the export ID must be stored before
        /// GetCompanyEldafenExportDetails starts, because its background task reads
        /// _company.CompanyID and companyEldafenSamplesExportID.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company, Guid companyEldafenSamplesExportID)
        {
            App = app;
            _company = company;
            HeaderText = "Eldafen Import";

            this.companyEldafenSamplesExportID = companyEldafenSamplesExportID;
            GetCompanyEldafenExportDetails();
        }

        #endregion

        public string CompanyName { get { return _companyName; } }

        public string ExportDate
        {
            get { return _exportDate; }
            set { _exportDate = value; RaisePropertyChanged("ExportDate"); }
        }

        public string ExportStatus
        {
            get { return _exportStatus; }
            set { _exportStatus = value; RaisePropertyChanged("ExportStatus"); }
        }

        bool _loaded = false;
        public bool Loaded
        {
            get { return _loaded; }
            set { _loaded = value; RaisePropertyChanged("Loaded"); }
        }

        /// <summary>
        /// True while a details request is in flight; GetCompanyEldafenExportDetails sets it before
        /// sending, and its continuation clears it.
        /// </summary>
        bool _gettingExportDetailsFromServer = false;
        public bool GettingExportDetailsFromServer
        {
            get { return _gettingExportDetailsFromServer; }
            set { _gettingExportDetailsFromServer = value; RaisePropertyChanged("GettingExportDetailsFromServer"); }
        }

        bool _retryingEldafenExport = false;
        public bool RetryingEldafenExport
        {
            get { return _retryingEldafenExport; }
            set { _retryingEldafenExport = value; RaisePropertyChanged("RetryingEldafenExport"); }
        }
        public void GetCompanyEldafenExportDetails()
        {
            // Emptied up front so old rows disappear while the request runs.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(SoilTests);

            GettingExportDetailsFromServer = true;

            // Written by the background task and read by the continuation; ContinueWith starts
            // only after the task has ended, so the continuation sees the assignment. If the
            // request throws, the task ends in the Faulted state, result stays null, and the
            // continuation still runs and goes straight to clearing the busy flag.
            GetCompanyEldafenExportDetailsResultDTO result = null;
            System.Threading.Tasks.Task.Run(async () =>
            {
                result = await GetCompanyEldafenExportDetailsRequest.GetCompanyEldafenExportDetails(_serverConnection, _company.CompanyID, companyEldafenSamplesExportID);

            }).ContinueWith((t) =>
            {

                if (result != null)
                {
                    if (result.Errors == false)
                    {
                        var export = result;
                        var ExportDateTicks = export.ExportDateTicks;
                        // The ticks are read as UTC and converted to the machine's local zone;
                        // ticks outside DateTime's range throw ArgumentOutOfRangeException. The
                        // format gives the culture's abbreviated month name, a two-digit day, a
                        // four-digit year and a 24-hour time.
                        var dateTime = new DateTime(ExportDateTicks, DateTimeKind.Utc);
                        var localTime = dateTime.ToLocalTime();
                        ExportDate = localTime.ToString("MMM dd, yyyy HH:mm:ss");

                        // Default for any status not matched below, so an unrecognized value reads
                        // as waiting.
                        string sMsg = "Waiting for Eldafen to process request.";
                        if (export.EldafenExportStatus == "Waiting")
                        {
                            sMsg = "Waiting for Eldafen to process request.";
                        }
                        else if (export.EldafenExportStatus == "Processing")
                        {
                            sMsg = "Eldafen is processing request.";
                        }
                        else
                            if (export.EldafenExportStatus == "Failed")
                        {
                            sMsg = "Eldafen Failed to export";
                        }
                        else if (export.EldafenExportStatus == "Finished")
                        {
                            // For Finished, the status message is checked first, then Downloaded,
                            // then Processed; a "No samples found." message wins even when
                            // Downloaded is set.
                            if (export.EldafenExportStatusMessage == "No samples found.")
                            {
                                sMsg = "Finished - No new samples found.";
                            }
                            else if (!export.Downloaded)
                            {
                                sMsg = "Waiting for Eldafen to send soil test data";
                            }
                            else if (!export.Processed)
                            {
                                sMsg = "JalmeDor is importing the soil tests";
                            }
                            else if (export.Processed)
                            { 
                            // Example: NumberImported 12 and NumberFailed 3 end the message with
                            // "12 Succeeded, 3 Failed".
                            sMsg = $"JalmeDor imported the soil tests - {export.NumberImported} Succeeded, {export.NumberFailed} Failed";
                            }
                        }

                        ExportStatus = sMsg;

                        // The parsed results are not used further here; a null ResultsJson is skipped,
                        // but a malformed one will still make this call throw inside the continuation.
                        List<CropRecordsPCL.Models.EldafenSoilTest2> soilTests = export.ResultsJson == null ? null :
                            Newtonsoft.Json.JsonConvert.DeserializeObject<List<CropRecordsPCL.Models.EldafenSoilTest2>>(export.ResultsJson);
                            
                        // Cleared again here because a details load and a retry can overlap; each
                        // continuation empties the list before filling it, so the last reply
                        // replaces the rows instead of appending to them.
                        CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(SoilTests);
                        // A null or empty FailedItemsJson skips parsing.
                        if (!string.IsNullOrEmpty(export.FailedItemsJson))
                        {
                            // A JSON literal null gives a null results object, and a null
                            // ImportErrors falls back to an empty list, so neither case adds rows.
                            CropRecordsPCL.Models.ImportEldafenResults results =
                                Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Models.ImportEldafenResults>(export.FailedItemsJson);
                            foreach (var soilTest in results?.ImportErrors ?? new())
                            {
                                // Each import error gets its own child view model, which receives
                                // App and the error item through SetApp before it joins SoilTests.
                                var soilTestVM = new CompanyEldafenExportDetailSoilTestView_ViewModel();
                                
                                    soilTestVM.SetApp(App, soilTest);
                                    SoilTests.Add(soilTestVM);
                            }
                        }

                    }
                }
                // Also reached on a null result or when Errors is set, so the busy indicator
                // clears in those cases too.
                GettingExportDetailsFromServer = false;

            }, TaskScheduler.FromCurrentSynchronizationContext());

        }
        /// <summary>
        /// Builds a new DelegateCommand on each read; executing it starts a retry.
        /// </summary>
        public ICommand RetryFailedExportsCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    RetryEldafenImport();
                });
            }
        }
        /// <summary>
        /// Same request-and-render flow as GetCompanyEldafenExportDetails, but it calls the retry
        /// request and is tracked by RetryingEldafenExport, and SoilTests keeps its rows until the
        /// reply arrives.
        /// </summary>
        public void RetryEldafenImport()
        {
            RetryingEldafenExport = true;

            RetryEldafenImportResultDTO result = null;

            System.Threading.Tasks.Task.Run(async () =>
            {
                result = await RetryEldafenImportRequest.RetryEldafenImport(_serverConnection, _company.CompanyID, companyEldafenSamplesExportID);

            }).ContinueWith((t) =>
            {

                if (result != null)
                {
                    if (result.Errors == false)
                    {

                        var export = result;
                        var ExportDateTicks = export.ExportDateTicks;
                        var dateTime = new DateTime(ExportDateTicks, DateTimeKind.Utc);
                        var localTime = dateTime.ToLocalTime();
                        ExportDate = localTime.ToString("MMM dd, yyyy HH:mm:ss");

                        // Here an unmatched status shows "Unknown", while the details load
                        // defaults to the waiting message.
                        string sMsg = "Unknown";
                        if (export.EldafenExportStatus == "Waiting")
                        {
                            sMsg = "Waiting for Eldafen to process request.";
                        }
                        else if (export.EldafenExportStatus == "Processing")
                        {
                            sMsg = "Eldafen is processing request.";
                        }
                        else
                            if (export.EldafenExportStatus == "Failed")
                        {
                            sMsg = "Eldafen Failed to export";
                        }
                        else if (export.EldafenExportStatus == "Finished")
                        {
                            if (export.EldafenExportStatusMessage == "No samples found.")
                            {
                                sMsg = "Finished - No new samples found.";
                            }
                            else if (!export.Downloaded)
                            {
                                sMsg = "Waiting for Eldafen to send soil test data";
                            }
                            else if (!export.Processed)
                            {
                                sMsg = "JalmeDor is importing the soil tests";
                            }
                            else if (export.Processed)
                            {
                                sMsg = $"JalmeDor imported the soil tests - {export.NumberImported} Succeeded, {export.NumberFailed} Failed";
                            }
                        }

                        ExportStatus = sMsg;

                        List<CropRecordsPCL.Models.EldafenSoilTest2> soilTests = export.ResultsJson == null ? null :
                            Newtonsoft.Json.JsonConvert.DeserializeObject<List<CropRecordsPCL.Models.EldafenSoilTest2>>(export.ResultsJson);

                        CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(SoilTests);
                        if (!string.IsNullOrEmpty(export.FailedItemsJson))
                        {
                            CropRecordsPCL.Models.ImportEldafenResults results =
                                Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Models.ImportEldafenResults>(export.FailedItemsJson);
                            foreach (var soilTest in results?.ImportErrors ?? new())
                            {
                                var soilTestVM = new CompanyEldafenExportDetailSoilTestView_ViewModel();
                                    soilTestVM.SetApp(App, soilTest);
                                    SoilTests.Add(soilTestVM);
                            }
                        }

                    }
                }
                // Cleared on null and error replies as well.
                RetryingEldafenExport = false;

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(SoilTests);
            base.Dispose();
        }
    }
}

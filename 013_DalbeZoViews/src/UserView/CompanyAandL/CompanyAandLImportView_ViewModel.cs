/*
 * One row in a company's list of A&L imports. The constructor keeps the tab navigator and starts
 * every text field empty. SetApp copies a server import record into display properties: the status
 * text, the local import date, the report date and number, and the download and action flags.
 * ViewImportDetailsCommand asks the navigator to open the detail view for this import in the row's
 * TabbedView. The parent list sets TabbedView after SetApp. A placeholder row that never gets
 * SetApp keeps its company null and its import id empty.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.CompanyAandL
{
    [SRDITransient]
    public class CompanyAandLImportView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the navigator given to the constructor; the details command uses it to open the
        /// detail tab.
        /// </summary>
        private Views.MainWPF.TabbedView.CompanyAandLImportDetailView_TabNavigator hpu;

        private ClientDeviceUser _clientDeviceUser;
        private Company _company;

        public CompanyAandLImportView_ViewModel(Views.MainWPF.TabbedView.CompanyAandLImportDetailView_TabNavigator companyAandLImportDetailViewTabNavigator)
        {
            hpu = companyAandLImportDetailViewTabNavigator;

            // Starting from empty strings means bindings show blanks, not nulls, on a row that
            // never receives SetApp.
            _companyAandLSamplesImportID = Guid.Empty;
            _importID = "";
            _importStatus = "";
            statusMessage = "";
            _importDate = "";
            _reportNo = "";
            _reportDate = "";
        }
        public override Type WPFViewType() { return typeof(CompanyAandLImportView); }

        public string ImportID
        {
            get { return _importID; }
            set { _importID = value; RaisePropertyChanged("ImportID"); }
        }
        public string ImportStatus
        {
            get { return _importStatus; }
            set { _importStatus = value; RaisePropertyChanged("ImportStatus"); }
        }
        public string StatusMessage
        {
            get { return statusMessage; }
            set { statusMessage = value; RaisePropertyChanged("StatusMessage"); }
        }
        public string ImportDate
        {
            get { return _importDate; }
            set { _importDate = value; RaisePropertyChanged("ImportDate"); }
        }
        public string ReportNo
        {
            get { return _reportNo; }
            set { _reportNo = value; RaisePropertyChanged("ReportNo"); }
        }
        public string ReportDate
        {
            get { return _reportDate; }
            set { _reportDate = value; RaisePropertyChanged("ReportDate"); }
        }
        public bool Downloaded
        {
            get { return _downloaded; }
            set { _downloaded = value; RaisePropertyChanged("Downloaded"); }
        }
        public bool ActionRequired
        {
            get { return _actionRequired; }
            set { _actionRequired = value; RaisePropertyChanged("ActionRequired"); }
        }

        /// <summary>
        /// Remains Guid.Empty unless SetApp is called with an import.
        /// </summary>
        Guid _companyAandLSamplesImportID;
        string _importID;
        string _importStatus;
        string statusMessage;
        string _importDate;
        string _reportNo;
        string _reportDate;
        bool _downloaded = false;
        bool _actionRequired = false;

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company company, ServerSync_GetCompanyAandLImportsResult_Import_V1 import)
        {
            App = app;

            _clientDeviceUser = clientDeviceUser;
            _company = company;

            _companyAandLSamplesImportID = import.CompanyAandLSamplesImportID;

            ImportStatus = GetImportStatus(import);

            // Import ticks are treated as UTC and shown in local time with a 24-hour clock.
            DateTime importLocalDateTime = new DateTime(import.ImportDateTicks, DateTimeKind.Utc);
            importLocalDateTime = importLocalDateTime.ToLocalTime();
            ImportDate = importLocalDateTime.ToString("MMM dd, yyyy HH:mm:ss");
            Downloaded = import.Downloaded;

            // Report ticks get an unspecified kind and no time zone conversion, so the stored date
            // is shown with month, day and year only.
            importLocalDateTime = new DateTime(import.ReportDateTicks);
            ReportDate = importLocalDateTime.ToString("MMM dd, yyyy");

            ReportNo = import.ReportNo;

            ActionRequired = import.ActionRequired;
        }

        /// <summary>
        /// Processed imports show their success and failure counts; unprocessed ones show an
        /// in-progress message.
        /// </summary>
        private static string GetImportStatus(ServerSync_GetCompanyAandLImportsResult_Import_V1 import)
        {
            if (import.Processed)
            {
                return $"CropRecords imported the soil tests - {import.NumberImported} Succeeded, {import.NumberFailed} Failed";
            }
            else
            {
                return "CropRecords is importing the soil tests";
            }
        }

        /// <summary>
        /// Each read returns a new command. It does nothing until the parent has assigned
        /// TabbedView.
        /// </summary>
        public ICommand ViewImportDetailsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (TabbedView == null)
                        return;

                    hpu.DisplayCompanyAandLImportDetailView(TabbedView, _company, _companyAandLSamplesImportID);
                });
            }
        }
    }
}

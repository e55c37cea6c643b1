/*
 * Backs one row in a company's export list. The owning CompanyEldafenView_ViewModel resolves it
 * from the service provider, calls SetApp with a server export record and assigns TabbedView.
 * SetApp turns the record's status fields into an ExportStatus sentence and its UTC ticks into a
 * local ExportDate. ViewExportDetailsCommand then asks the injected tab navigator to open the
 * detail view for this export in that TabbedView.
 */
namespace DalbeZo.Views.UserView.CompanyEldafen
{
    using System.Runtime.CompilerServices;

    using DalbeZo.Views.UserView.CompanyAffiliates;
    using CropRecordsPCL;
    using CropRecordsPCL.ServerConnection;

    using Microsoft.Extensions.DependencyInjection;

    using System;
    using System.Windows;
    using System.Windows.Input;

    using CropRecordsClientDB;
    using DalbeZo.Views.MainWPF.TabbedView;

    using CropRecordsWPF;

    /// <summary>
    /// ViewModel - CompanyEldafenExportView_ViewModel
    /// </summary>
    [SRDITransient]
    public class CompanyEldafenExportView_ViewModel : ViewModelBase
    {
        #region Construction and application initialization

        /// <summary>
        /// Navigator injected by the constructor; only ViewExportDetailsCommand uses it.
        /// </summary>
        CompanyEldafenExportDetailView_TabNavigator hpl;
        ClientDeviceUser cdu;
        Company company;
        private Guid companyEldafenSamplesExportID;

        /// <summary>
        /// This constructor is used by the IOC/SR-DI to wire up our dependancies.
        /// </summary>
        /// <param name="companyEldafenExportDetailViewTabNavigator"></param>
        public CompanyEldafenExportView_ViewModel(CompanyEldafenExportDetailView_TabNavigator companyEldafenExportDetailViewTabNavigator)
        {
            hpl = companyEldafenExportDetailViewTabNavigator;

            // The string fields start empty rather than null, so their getters never return null
            // before SetApp runs.
            companyEldafenSamplesExportID = Guid.Empty;
            _exportId = "";
            _exportStatus = "";
            _statusMessage = "";
            _exportDate = "";
        }

        public override Type WPFViewType() { return typeof(CompanyEldafenExportView); }

        #endregion Construction and application initialization

        private string _exportId;
        public string ExportID
        {
            get { return _exportId; }
            set { _exportId = value; RaisePropertyChanged("ExportID"); }
        }

        private string _exportStatus;
        public string ExportStatus
        {
            get { return _exportStatus; }
            set { _exportStatus = value; RaisePropertyChanged("ExportStatus"); }
        }

        private string _statusMessage;
        public string StatusMessage
        {
            get { return _statusMessage; }
            set { _statusMessage = value; RaisePropertyChanged("StatusMessage"); }
        }

        private string _exportDate;
        public string ExportDate
        {
            get { return _exportDate; }
            set { _exportDate = value; RaisePropertyChanged("ExportDate"); }
        }

        private bool _downloaded;
        public bool Downloaded
        {
            get { return _downloaded; }
            set { _downloaded = value; RaisePropertyChanged("Downloaded"); }
        }

        private bool _actionRequired;
        public bool ActionRequired
        {
            get { return _actionRequired; }
            set { _actionRequired = value; RaisePropertyChanged("ActionRequired"); }
        }

        /// <summary>
        /// Must be called before ViewExportDetailsCommand runs: it supplies the company and the
        /// export ID that the command passes on, and until then these are null and Guid.Empty.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company company, CropRecordsPCL.Sync.ServerSync_GetCompanyEldafenExportsResult_Export_V1 export)
        {
            App = app;
            cdu = clientDeviceUser;
            this.company = company;

            companyEldafenSamplesExportID = export.CompanyEldafenSamplesExportID;

            // The mapping matches the detail view: an unknown status keeps the waiting text, and
            // for Finished the status message, Downloaded and Processed are checked in that order.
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
                    // Example: 12 imported and 3 failed end the message with "12 Succeeded, 3
                    // Failed"; unlike the detail view, there is no dash before the counts.
                    sMsg = $"JalmeDor imported the soil tests {export.NumberImported} Succeeded, {export.NumberFailed} Failed";
                }
            }
            ExportStatus = sMsg;

            // The ticks are read as UTC and shown in local time with an abbreviated month, a
            // two-digit day, a four-digit year and a 24-hour clock.
            var dateTime = new DateTime(export.ExportDateTicks, DateTimeKind.Utc);
            dateTime = dateTime.ToLocalTime();
            ExportDate = dateTime.ToString("MMM dd, yyyy HH:mm:ss");
            ActionRequired = export.ActionRequired;
        }

        public ICommand ViewExportDetailsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Does nothing until the parent assigns TabbedView, which it does when it
                    // creates the row and again in RefreshChildTabbedViews.
                    if (TabbedView != null)
                    {
                        hpl.DisplayCompanyEldafenExportDetailView(TabbedView, company, companyEldafenSamplesExportID);
                    }
                });
            }
        }
    }
}

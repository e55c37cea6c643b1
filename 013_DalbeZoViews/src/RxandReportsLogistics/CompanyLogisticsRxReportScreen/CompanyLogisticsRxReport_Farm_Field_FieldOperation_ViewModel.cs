/*
 * Turns one field operation's Rx progress flags from a server sync record into a single status
 * string for display. SetApp supplies the app, company and operation name. SetFieldOperation keeps
 * the record and recomputes RxStatus, checking from the latest stage back to the earliest, so the
 * most advanced flag that is set decides the text.
 */
using CropRecordsClientDB;
using DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen;
using CropRecordsWPF;
using System;
using CropRecordsPCL.Sync;

namespace DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen
{
    public class CompanyLogisticsRxReport_Farm_Field_FieldOperation_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(CompanyLogisticsRxReport_Farm_Field_FieldOperation_View);
        }

        private Company _company;

        private string _fieldOperationName = "";
        public string FieldOperationName { get { return _fieldOperationName; } }

        private string _rxStatus = "";
        public string RxStatus { get { return _rxStatus; } }

        private ServerSync_GetCompanyLogisticsRxReport_Farm_FieldOperation_V1 fieldOperation;

        public void SetApp(CropRecordsApp app, Company company, ClientDeviceUser clientDeviceUser, string fieldOperationName)
        {
            App = app;
            _company = company;
            _fieldOperationName = fieldOperationName;
            RaisePropertyChanged("FieldOperationName");
        }

        /// <summary>
        /// The record must not be null, because its flags are read straight away.
        /// </summary>
        public void SetFieldOperation(ServerSync_GetCompanyLogisticsRxReport_Farm_FieldOperation_V1 fieldOperation)
        {
            this.fieldOperation = fieldOperation;

            string rxStatus = "";

            // Order matters: the chain runs from the latest stage to the earliest, so a record
            // with both ReportMade and SentFiles true shows "File Made and Sent". When no flag is
            // set the status stays an empty string.
            if (fieldOperation.SentFiles)
            {
                rxStatus = "File Made and Sent";
            }
            else if (fieldOperation.MadeFiles)
            {
                rxStatus = "File Made but not Sent";
            }
            else if (fieldOperation.ReportApproved)
            {
                rxStatus = "File Ready to be made";
            }
            else if (fieldOperation.ReportSent)
            {
                rxStatus = "Report made but not approved";
            }
            else if (fieldOperation.ReportMade)
            {
                rxStatus = "Report made but not sent";
            }
            else if (fieldOperation.Required)
            {
                rxStatus = "Report Required";
            }
            else if (fieldOperation.NotRequired)
            {
                rxStatus = "No File Required";
            }

            // Raised once, after the whole chain, so bound views get one update per call.
            _rxStatus = rxStatus;
            RaisePropertyChanged("RxStatus");
        }
    }
}

/*
 * Creates the invoice report object for a date range and fills its header and footer. LoadReport
 * assigns the temporary directory paths in the initializer, so they are in place before the header
 * is loaded with the report's TempDirectoryPath. It then returns the report to the caller.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Reports
{
    [SRDISingleton]
    public class CompanyInvoiceReportLoader
    {
        ITempDirectoryPaths tempDirectoryPaths;
        IClientDeviceUser clientDeviceUser;
        ReportsHelper reportsHelper;

        public CompanyInvoiceReportLoader(ITempDirectoryPaths tempDirectoryPaths, IClientDeviceUser clientDeviceUser, ReportsHelper reportsHelper)
        {
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.clientDeviceUser = clientDeviceUser;
            this.reportsHelper = reportsHelper;
        }

        public CompanyInvoiceReportXML LoadReport(List<ICompany> consultantGroups, DateTime startDate, DateTime endDate)
        {
            CompanyInvoiceReportXML companyInvoiceReportXml = new CompanyInvoiceReportXML { TempDirectoryPaths = tempDirectoryPaths };
            LoadHeaderAndFooter(companyInvoiceReportXml, startDate, endDate);
            return companyInvoiceReportXml;
        }

        void LoadHeaderAndFooter(CompanyInvoiceReportXML companyInvoiceReportXml, DateTime startDate, DateTime endDate)
        {
            // The header and footer share one long-date timestamp, taken when the report is
            // generated.
            var date = DateTime.Now.ToLongDateString();
            var contact = clientDeviceUser.IContact();
            companyInvoiceReportXml.ReportHeader.LoadWithCropRecordsLogo(contact, date, "Invoicing", "", companyInvoiceReportXml.TempDirectoryPath, reportsHelper);
            // The second title line shows the range with an abbreviated month, the day and a
            // four-digit year on each side of a dash.
            companyInvoiceReportXml.ReportHeader.Title2 = $"{startDate:MMM d, yyyy} - {endDate:MMM d, yyyy}";
            companyInvoiceReportXml.PageFooter.Load(contact, date);

        }
    }
}

/*
 * Builds the invoicing report for a date range by asking the server, one consultant group at a
 * time, for its invoicing acres and pricing. Each returned field becomes an
 * AdminInvoiceReportField that goes both into the flat AllFields list and into the farm with the
 * same name, which is created the first time that name is seen. Once every group has been fetched,
 * the rows are sorted and the report-wide totals and costs are computed. Each farm then sorts its
 * own fields and computes its subtotals with the same prices.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.Reports
{
    [SRDISingleton]
    public class AdminInvoiceReportLoader
    {
        private ITempDirectoryPaths tempDirectoryPaths;
        private IClientDeviceUser clientDeviceUser;
        private ReportsHelper reportsHelper;

        public AdminInvoiceReportLoader(
            ITempDirectoryPaths tempDirectoryPaths,
            IClientDeviceUser clientDeviceUser,
            ReportsHelper reportsHelper)
        {
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.clientDeviceUser = clientDeviceUser;
            this.reportsHelper = reportsHelper;
        }

        /// <summary>
        /// The requests run one after another, with one awaited call per group. An empty group list
        /// yields a report with only the header, the footer and zero totals.
        /// </summary>
        public async Task<AdminInvoiceReportXML> LoadReport(MELLAREXServerConnection serverConnection, List<ICompany> consultantGroups,
            DateTime startDate, DateTime endDate)
        {
            var retval = new AdminInvoiceReportXML();
            // This is assigned before LoadHeaderAndFooter runs, because that method passes
            // retval.TempDirectoryPath to the logo load.
            retval.TempDirectoryPaths = tempDirectoryPaths;
            var currentUser = clientDeviceUser.IContact();

            LoadHeaderAndFooter(retval, tempDirectoryPaths, clientDeviceUser, startDate, endDate);

            // Only year, month and day are sent, so any time of day on the dates is ignored.
            var startYear = startDate.Year;
            var startMonth = startDate.Month;
            var startDay = startDate.Day;
            var endYear = endDate.Year;
            var endMonth = endDate.Month;
            var endDay = endDate.Day;

            foreach (var group in consultantGroups)
            {
                var invoicingPricingDTO = await ConsultantGroupManagementGetConsultantGroupInvoicingAcresRequest.ConsultantGroupManagementGetConsultantGroupInvoicingAcres(serverConnection, group.CompanyID, startYear, startMonth, startDay, endYear, endMonth, endDay);
                
                // A null response skips the group entirely. A response with Errors set adds no
                // fields but still overwrites the prices below.
                if (invoicingPricingDTO != null)
                {
                    if (invoicingPricingDTO.Errors == false)
                    {
                        foreach (var result in invoicingPricingDTO.Fields)
                        {
                            var fieldRow = new AdminInvoiceReportField();
                            fieldRow.FarmName = result.FarmName;
                            fieldRow.FieldName = result.FieldName;
                            fieldRow.Scouting = "";
                            fieldRow.ConsultantCompany = invoicingPricingDTO.CompanyName;
                            fieldRow.scoutingAcres = result.ScoutingAcres;
                            fieldRow.ScoutingCompany = "";
                            fieldRow.gpsAcres = result.AcresGPS;
                            fieldRow.nominalAcres = result.AcresNominal;
                            fieldRow.annualVRAcres = result.AnnualVRAcres;
                            fieldRow.newVRAcres = result.NewVRAcres;

                            retval.AllFields.Add(fieldRow);

                            // Farms are matched by name alone across all groups, so the same farm
                            // name coming from two consultant groups merges into one farm whose
                            // Fields hold rows from both.
                            var farmExists = retval.Farms.FirstOrDefault<AdminInvoiceReportFarm>(t => t.FarmName == fieldRow.FarmName);

                            if (farmExists == null)
                            {
                                farmExists = new AdminInvoiceReportFarm();
                                farmExists.FarmName = fieldRow.FarmName;
                                retval.Farms.Add(farmExists);
                            }

                            farmExists.Fields.Add(fieldRow);
                        }
                    }
                    // Each non-null response replaces the prices, so the last group to answer sets
                    // the per-acre prices used for every total and every farm subtotal.
                    retval.scoutingAcresPrice = invoicingPricingDTO.ScoutingAcresPricing;
                    retval.newVRAcresPrice = invoicingPricingDTO.NewVRAcresPricing;
                    retval.annualVRAcresPrice = invoicingPricingDTO.AnnualVRAcresPricing;
                }
            }

            retval.AllFields.Sort();
            retval.totalScoutingAcres = retval.AllFields.Select(x => x.scoutingAcres).Sum();
            retval.totalScoutingAcresCost = retval.totalScoutingAcres * retval.scoutingAcresPrice;
            retval.totalNewVRAcres = retval.AllFields.Select(x => x.newVRAcres).Sum();
            retval.totalNewVRAcresCost = retval.totalNewVRAcres * retval.newVRAcresPrice;
            retval.totalAnnualVRAcres = retval.AllFields.Select(x => x.annualVRAcres).Sum();
            retval.totalAnnualVRAcresCost = retval.totalAnnualVRAcres * retval.annualVRAcresPrice;

            // This uses the same de-duplication as the farm subtotals: a field with identical
            // farm, field and acre values counts once, however many consultant groups list it.
            retval.totalAcresNominal = retval.AllFields.GroupBy(x => new { x.FarmName, x.FieldName, x.nominalAcres }).Distinct().Select(y => y.Key.nominalAcres).Sum();
            retval.totalAcresGPS = retval.AllFields.GroupBy(x => new { x.FarmName, x.FieldName, x.gpsAcres }).Distinct().Select(y => y.Key.gpsAcres).Sum();

            foreach (var item in retval.Farms)
            {
                // Each farm's fields are sorted only after all groups have been merged. The Farms
                // list itself keeps the order in which farms were first met.
                item.Fields.Sort();
                item.CalculateTotals(retval.scoutingAcresPrice, retval.newVRAcresPrice, retval.annualVRAcresPrice);
            }

            return retval;
        }

        private void LoadHeaderAndFooter(AdminInvoiceReportXML retval, ITempDirectoryPaths tempDirectoryPaths,
            IClientDeviceUser clientDeviceUser, DateTime startDate, DateTime endDate)
        {
            var datePrinted = DateTime.Now.ToLongDateString();
            var currentUser = clientDeviceUser.IContact();

            retval.ReportHeader.LoadWithCropRecordsLogo(currentUser, datePrinted, "Invoicing", "", retval.TempDirectoryPath, reportsHelper);
            // Title2 shows the range as abbreviated month, day without a leading zero and
            // four-digit year. ToCSV reuses it as the date range cell.
            retval.ReportHeader.Title2 = startDate.ToString("MMM d, yyyy") + " - " + endDate.ToString("MMM d, yyyy");

            retval.PageFooter.Load(currentUser, datePrinted);
        }
    }
}

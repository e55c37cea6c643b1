/*
 * Builds a herbicide summary report from a list of spray reports, with header and footer taken
 * from the device user's contact and the first report's farm. Each spray report becomes a section
 * whose work orders, read in repository order, are grouped into fields by crop planting. Two
 * running lists keep per-field totals and per-section totals. The field list is flushed into the
 * current field's rows whenever the planting changes, and once more after the last work order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports
{
    [CropRecordsPCL.SRDISingleton]
    public class HerbicideSummaryReportXMLLoader
    {
        ITempDirectoryPaths tempDirectoryPaths;
        private IClientDeviceUser ClientDeviceUser;
        private ReportsHelper reportsHelper;
        private ISprayReportRepository sprayReportRepository;

        public HerbicideSummaryReportXMLLoader(
            ITempDirectoryPaths tempDirectoryPaths,
            IClientDeviceUser ClientDeviceUser,
            ReportsHelper reportsHelper,
            ISprayReportRepository sprayReportRepository
        )
        {
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.ClientDeviceUser = ClientDeviceUser;
            this.reportsHelper = reportsHelper;
            this.sprayReportRepository = sprayReportRepository;
        }

        /// <summary>
        /// The list must hold at least one report, because the farm comes from sprayreports[0]. The
        /// header shows only that first farm's name.
        /// </summary>
        public HerbicideSummaryReportXML LoadReport(List<ISprayReport> sprayreports)
        {
            HerbicideSummaryReportXML report = new HerbicideSummaryReportXML();
            report.TempDirectoryPaths = tempDirectoryPaths;

            var farm = sprayreports[0].IFarm;
            // Formatted once with the current culture's long date pattern and reused for header
            // and footer, so both show the same date.
            var date = DateTime.Now.ToLongDateString();
            var contact = ClientDeviceUser.IContact();

            var LogoFileReference = contact.ILogoFileReference();
            if (LogoFileReference != null && LogoFileReference.ExistsInDatabase)
            {
                report.ReportHeader.ConsultantLogo = LogoFileReference.CopyToTemporaryFile(report.TempDirectoryPath);
            }
            // Also covers the case where no logo was copied: ConsultantLogo still holds its empty
            // default, File.Exists returns false for it, and the placeholder image is written
            // instead.
            if (!System.IO.File.Exists(report.ReportHeader.ConsultantLogo))
            {
                report.ReportHeader.ConsultantLogo = reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }

            // Backslashes become forward slashes, so the XML carries a single separator style.
            report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace(@"\", "/");
            report.ReportHeader.ConsultantInfoLine1 = contact.FullName;
            report.ReportHeader.ConsultantInfoLine2 = "cell:" + contact.Cellular;
            report.ReportHeader.Date = date;
            report.ReportHeader.FarmName = farm.FarmName;
            report.ReportFooter.ReportDate = date;
            report.ReportFooter.ConsultantInfoLine1 = contact.FullName;
            report.ReportFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;

            foreach(var sprayreport in sprayreports)
            {
                var reportSpray = new HerbicideSummarySprayReport();
                report.SprayReports.Add(reportSpray);
                reportSpray.SprayReportDate = sprayreport.SprayReportDate.ToShortDateString();


                // The field currently receiving rows. It still points at the previous field when
                // the planting changes, so the flush below can append to it.
                HerbicideSummaryReportField? field = null;

                // Both lists are created anew for each spray report, so totals never carry from
                // one section into the next.
                var herbicideTotalsInField = new List<HerbicideTotal2>();
                var herbicideTotalsInSpray = new List<HerbicideTotal2>();
                Guid cropplantingid = Guid.Empty;
                
                // Only consecutive work orders are merged. A planting whose work orders are not
                // adjacent in the repository's order gets a separate field entry each time it
                // reappears.
                foreach (var sprayreportworkorder in sprayReportRepository.GetWorkOrders(sprayreport))
                {
                    var fieldworkorder = sprayreportworkorder.IFieldWorkOrder;
                    if(cropplantingid != fieldworkorder.CropPlantingID)
                    {
                        // Skipped for a section's first planting, when there is no previous field
                        // to flush.
                        if (cropplantingid != Guid.Empty)
                        {
                            // This must run before field is reassigned below, because these totals
                            // belong to the previous field. Rows come out sorted by herbicide
                            // name.
                            foreach (HerbicideTotal2 herbicidetotal in herbicideTotalsInField.OrderBy(total => total.Herbicide).ToList())
                            {
                                var herb = new HerbicideSummaryReportFieldSpray();
                                herb.SprayName = herbicidetotal.Herbicide;
                                herb.TotalQuantityOfProduct = herbicidetotal.TotalQuantityOfProduct.ToString("0.###") + " " + herbicidetotal.TotalQuantityUnit;
                                herb.Rate = herbicidetotal.Rate + " " + herbicidetotal.RateType;
                                herb.SprayAcres = herbicidetotal.Acres.ToString("0.###");
                                field.Sprays.Add(herb);
                            }
                            herbicideTotalsInField.Clear();
                        }

                        var cropplanting = fieldworkorder.ICropPlanting;
                        field = new HerbicideSummaryReportField();
                        field.FieldName = cropplanting.IField.FieldName;
                        field.Acres = cropplanting.Acres.ToString("0.###");
                        field.Crop = cropplanting.CropsAndVarietiesPlantedString();


                        cropplantingid = fieldworkorder.CropPlantingID;

                        // Added now with an empty Sprays list; its rows arrive at the next
                        // planting change or after the loop.
                        reportSpray.Fields.Add(field);
                    }

                    foreach (var fieldworkorderproduct in fieldworkorder.IFieldWorkOrderProducts())
                    {                        
                        // Per-field key is herbicide, unit, rate and rate type, so the same
                        // herbicide at two rates gives two rows. Example: 10 L over 40 ac, then 15
                        // L over 60 ac at the same rate, merge into one row of 25 L over 100 ac.
                        var fieldHerbicideTotals = herbicideTotalsInField.Where(total => total.Herbicide == fieldworkorderproduct.HerbicideName && total.TotalQuantityUnit == fieldworkorderproduct.TotalQuantityUnit && total.Rate == fieldworkorderproduct.Rate && total.RateType == fieldworkorderproduct.RateType);
                        // An entry is added only when nothing matches, so each key occurs at most
                        // once and ElementAt(0) is that entry.
                        if (fieldHerbicideTotals.Count() > 0)
                        {
                            var fieldHerbicideTotal = fieldHerbicideTotals.ElementAt(0);
                            fieldHerbicideTotal.TotalQuantityOfProduct += fieldworkorderproduct.TotalQuantityOfProduct;
                            // Adds the work order's acres once for each matching product line, not
                            // the planting's acres.
                            fieldHerbicideTotal.Acres += fieldworkorder.Acres;
                        }
                        else
                        {
                            var fieldherbicidetotal = new HerbicideTotal2();
                            fieldherbicidetotal.Herbicide = fieldworkorderproduct.HerbicideName;
                            fieldherbicidetotal.TotalQuantityOfProduct = fieldworkorderproduct.TotalQuantityOfProduct;
                            fieldherbicidetotal.TotalQuantityUnit = fieldworkorderproduct.TotalQuantityUnit;
                            fieldherbicidetotal.Rate = fieldworkorderproduct.Rate;
                            fieldherbicidetotal.RateType = fieldworkorderproduct.RateType;
                            fieldherbicidetotal.Acres = fieldworkorder.Acres;
                            herbicideTotalsInField.Add(fieldherbicidetotal);
                        }

                        // Section totals ignore rate and key only on herbicide and unit, so one
                        // herbicide recorded in two units stays as two totals.
                        var herbicideTotals = herbicideTotalsInSpray.Where(total => total.Herbicide == fieldworkorderproduct.HerbicideName && total.TotalQuantityUnit == fieldworkorderproduct.TotalQuantityUnit);
                        if (herbicideTotals.Count() > 0)
                        {
                            herbicideTotals.ElementAt(0).TotalQuantityOfProduct += fieldworkorderproduct.TotalQuantityOfProduct;
                        }
                        else
                        {
                            var herbicidetotal = new HerbicideTotal2();
                            herbicidetotal.Herbicide = fieldworkorderproduct.HerbicideName;
                            herbicidetotal.TotalQuantityOfProduct = fieldworkorderproduct.TotalQuantityOfProduct;
                            herbicidetotal.TotalQuantityUnit = fieldworkorderproduct.TotalQuantityUnit;
                            herbicideTotalsInSpray.Add(herbicidetotal);
                        }
                    }
                }

                // Finish adding the last fields herbicide totals
                foreach (HerbicideTotal2 herbicidetotal in herbicideTotalsInField.OrderBy(total => total.Herbicide).ToList())
                {
                    var herb = new HerbicideSummaryReportFieldSpray();
                    herb.SprayName = herbicidetotal.Herbicide;
                    // Format 0.### keeps up to three decimals and drops trailing zeros: 25.0 gives
                    // "25", 2.34567 gives "2.346".
                    herb.TotalQuantityOfProduct = herbicidetotal.TotalQuantityOfProduct.ToString("0.###") + " " + herbicidetotal.TotalQuantityUnit;
                    herb.Rate = herbicidetotal.Rate + " " + herbicidetotal.RateType;
                    herb.SprayAcres = herbicidetotal.Acres.ToString("0.###");
                    field.Sprays.Add(herb);
                }

                // Each herbicide and unit pair becomes one HerbicideUsedTotalSpray2 line, sorted
                // by herbicide name.
                foreach (HerbicideTotal2 herbicidetotal in herbicideTotalsInSpray.OrderBy(total => total.Herbicide).ToList())
                {
                    var totalsproduct = new HerbicideUsedTotalSpray2();
                    totalsproduct.TotalSprayName = herbicidetotal.Herbicide;
                    totalsproduct.TotalSprayQuantity = herbicidetotal.TotalQuantityOfProduct.ToString("0.###") + " " + herbicidetotal.TotalQuantityUnit;
                    reportSpray.Totals.ReportTotals.Add(totalsproduct);
                }
            }

            return report;
        }
    }
}

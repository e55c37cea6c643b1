/*
 * Builds the herbicide-used report for a single spray report, with header and footer taken from
 * the device user's contact and the report's farm. Work orders are read in repository order, and
 * each change of crop planting starts a new field. Every product on a work order becomes its own
 * row under that field. Meanwhile one running list sums quantity per herbicide and unit across the
 * whole report for the totals block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports
{
    [CropRecordsPCL.SRDISingleton]
    public class HerbicideUsedReportXMLLoader
    {
        ITempDirectoryPaths tempDirectoryPaths;
        private IClientDeviceUser clientDeviceUser;
        private ReportsHelper reportsHelper;
        private ISprayReportRepository sprayReportRepository;

        public HerbicideUsedReportXMLLoader(
            ITempDirectoryPaths tempDirectoryPaths,
            IClientDeviceUser clientDeviceUser,
            ReportsHelper reportsHelper,
            ISprayReportRepository sprayReportRepository
        )
        {
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.clientDeviceUser = clientDeviceUser;
            this.reportsHelper = reportsHelper;
            this.sprayReportRepository = sprayReportRepository;
        }

        public HerbicideUsedReportXML LoadReport(ISprayReport sprayreport)
        {
            HerbicideUsedReportXML report = new HerbicideUsedReportXML();
            report.TempDirectoryPaths = tempDirectoryPaths;

            var farm = sprayreport.IFarm;
            // Current culture's long date, shared by header and footer.
            var date = DateTime.Now.ToLongDateString();
            var contact = clientDeviceUser.IContact();

            var LogoFileReference = contact.ILogoFileReference();
            if (LogoFileReference != null && LogoFileReference.ExistsInDatabase)
            {
                report.ReportHeader.ConsultantLogo = LogoFileReference.CopyToTemporaryFile(report.TempDirectoryPath);
            }
            // Covers both a failed copy and no logo at all: the empty default path does not exist,
            // so the placeholder is used.
            if (!System.IO.File.Exists(report.ReportHeader.ConsultantLogo))
            {
                report.ReportHeader.ConsultantLogo = reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }

            // Backslashes become forward slashes before the path goes into the XML.
            report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace(@"\", "/");
            report.ReportHeader.ConsultantInfoLine1 = contact.FullName;
            report.ReportHeader.ConsultantInfoLine2 = "cell:" + contact.Cellular;
            report.ReportHeader.Date = date;
            report.ReportHeader.FarmName = farm.FarmName;
            report.ReportFooter.ReportDate = date;
            report.ReportFooter.ConsultantInfoLine1 = contact.FullName;
            report.ReportFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;


            var herbicideTotals = new List<HerbicideTotal>();

            Guid cropplantingid = Guid.Empty;
            HerbicideUsedReportField? field = null;

            // Only consecutive work orders of one planting share a field entry. If the same
            // planting recurs later, it is listed again.
            foreach (var sprayreportworkorder in sprayReportRepository.GetWorkOrders(sprayreport))
            {
                var fieldworkorder = sprayreportworkorder.IFieldWorkOrder;
                if(cropplantingid != fieldworkorder.CropPlantingID)
                {
                    var cropplanting = fieldworkorder.ICropPlanting;
                    var cropfield = cropplanting.IField;

                    field = new HerbicideUsedReportField();
                    field.FieldName = cropfield.FieldName;
                    field.Acres = cropplanting.Acres.ToString("0.###");
                    // Appends " - " and the planting description when one is present; otherwise
                    // only the crops text is used.
                    field.Crop = (!String.IsNullOrEmpty(cropplanting.PlantingDescription)) ? cropplanting.CropsAndVarietiesPlantedString() + " - " + cropplanting.PlantingDescription : cropplanting.CropsAndVarietiesPlantedString();


                    cropplantingid = fieldworkorder.CropPlantingID;

                    // Added immediately; the product loop below fills its Sprays list through the
                    // same reference.
                    report.Fields.Add(field);
                }

                foreach (var fieldworkorderproduct in fieldworkorder.IFieldWorkOrderProducts())
                {                        
                    HerbicideUsedReportFieldSpray spray = new HerbicideUsedReportFieldSpray();
                    // Row acres come from this work order, formatted 0.###, so 40.25 stays "40.25"
                    // and 3.14159 becomes "3.142".
                    spray.SprayAcres = fieldworkorder.Acres.ToString("0.###");
                    spray.SprayName = fieldworkorderproduct.HerbicideName;
                    spray.Rate = fieldworkorderproduct.Rate + " " + fieldworkorderproduct.RateType;
                    spray.TotalQuantityOfProduct = fieldworkorderproduct.TotalQuantityOfProduct.ToString("0.###") + " " + fieldworkorderproduct.TotalQuantityUnit;
                                  
                    // Totals key on herbicide and unit only, so rates are merged. For example, 10
                    // L and then 15 L of one herbicide give a single 25 L total, while a gal entry
                    // of it stays separate.
                    var reportTotals = herbicideTotals.Where(total => total.Herbicide == fieldworkorderproduct.HerbicideName && total.TotalQuantityUnit == fieldworkorderproduct.TotalQuantityUnit);
                    // An entry is added only when nothing matches, so each key occurs at most once
                    // and ElementAt(0) is that entry.
                    if (reportTotals.Count() > 0)
                    {
                        reportTotals.ElementAt(0).TotalQuantityOfProduct += fieldworkorderproduct.TotalQuantityOfProduct;
                    }
                    else
                    {
                        var herbicidetotal = new HerbicideTotal();
                        herbicidetotal.Herbicide = fieldworkorderproduct.HerbicideName;
                        herbicidetotal.TotalQuantityOfProduct = fieldworkorderproduct.TotalQuantityOfProduct;
                        herbicidetotal.TotalQuantityUnit = fieldworkorderproduct.TotalQuantityUnit;
                        herbicideTotals.Add(herbicidetotal);
                    }

                    // field is null only while every work order read so far has an empty
                    // CropPlantingID, since no planting change has fired yet. Such products are
                    // left out of the rows but were already added to the totals above.
                    if (field!= null) field.Sprays.Add(spray);
                }
            }

            // Totals are emitted sorted by herbicide name using the default string comparer.
            foreach (HerbicideTotal herbicidetotal in herbicideTotals.OrderBy(total => total.Herbicide).ToList())
            {
                var totalsproduct = new HerbicideUsedTotalSpray();
                totalsproduct.TotalSprayName = herbicidetotal.Herbicide;
                totalsproduct.TotalSprayQuantity = herbicidetotal.TotalQuantityOfProduct.ToString("0.###") + " " + herbicidetotal.TotalQuantityUnit;
                report.Totals.ReportTotals.Add(totalsproduct);
            }

            return report;
        }
    }
}

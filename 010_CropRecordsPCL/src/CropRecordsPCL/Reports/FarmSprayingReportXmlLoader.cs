/*
 * Builds a spraying report for one crop year from a list of farms. The logo and the consultant
 * footer come from the device user's contact. Each farm's crop plantings then become fields.
 * Completed spray work orders put their operations directly on the field. Open, uncancelled work
 * orders become recommended jobs that carry their planned products and any operations already
 * done. Product totals per field come from the completed operations only; they are formatted into
 * the field and then regrouped across the farm into farm totals. The class keeps only its injected
 * dependencies, so each LoadReport call builds a new report from locals.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.Spraying;

namespace CropRecordsPCL.Reports;

/// <summary>
/// Apart from the three injected dependencies, no state is kept between calls; LoadReport does call
/// Reload on the farm objects the caller passes in.
/// </summary>
[SRDISingleton]
public class FarmSprayingReportXmlLoader(CropRecordsPCL.Models.ITempDirectoryPaths tempDirectoryPaths, CropRecordsPCL.Models.IFarmRepository farmRepository, ReportsHelper reportsHelper)
{
    CropRecordsPCL.Models.ITempDirectoryPaths tempDirectoryPaths = tempDirectoryPaths;
    CropRecordsPCL.Models.IFarmRepository farmRepository = farmRepository;
    ReportsHelper reportsHelper = reportsHelper;

    /// <summary>
    /// Returns a report with header and footer even when farmSelections is null or every farm has
    /// an empty FarmID; such a report simply has no farms. ShowNotes affects only the notes on
    /// sprayed operations, while job notes and product notes are always copied.
    /// </summary>
    public FarmSprayingReportXML LoadReport(List<CropRecordsPCL.Models.IFarm> farmSelections, int cropYear, CropRecordsPCL.Models.IClientDeviceUser clientDeviceUser, bool ShowNotes)
    {
        FarmSprayingReportXML report = new FarmSprayingReportXML();
        report.TempDirectoryPaths = tempDirectoryPaths;

        CropRecordsPCL.Models.IContact? contact = clientDeviceUser.IContact();

        CropRecordsPCL.Models.IFileReference? fileReference = contact.ILogoFileReference();
        if (fileReference != null)
        {
            if (fileReference.ExistsInDatabase == true)
            {
                report.ReportHeader.ConsultantLogo = fileReference.CopyToTemporaryFile(report.TempDirectoryPath);
            }
        }
        // This check runs whether or not a copy was tried, so any of three cases ends with the
        // placeholder image: no logo reference, a reference not in the database, or a copy that
        // left no file.
        if (File.Exists(report.ReportHeader.ConsultantLogo) == false)
        {
            report.ReportHeader.ConsultantLogo = reportsHelper.GetPlaceholderJPG(new CropRecordsPCL.Models.FilePathApp(report.TempDirectoryPath));
        }
        // A path such as C:\Temp\logo.jpg is written into the report as C:/Temp/logo.jpg.
        report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace(@"\", "/");
        // Uses the device clock and current culture, not the farm's time zone.
        report.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
        report.ReportFooter.ConsultantInfoLine1 = contact.FullName;
        report.ReportFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;

        if (farmSelections != null)
        {
            foreach (CropRecordsPCL.Models.IFarm farm in farmSelections)
            {
                // Farms whose FarmID is Guid.Empty add nothing to the report.
                if (farm.FarmID != Guid.Empty)
                {
                    // Called on the caller's farm object before its name is read and before it is
                    // passed to the repository and to the time conversions below.
                    farm.Reload();

                    FarmSprayingReportFarm farmSprayingReportFarm = new FarmSprayingReportFarm();
                    farmSprayingReportFarm.FarmName = farm.FarmName;

                    List<CropRecordsPCL.Models.ICropPlanting> cropPlantings = farmRepository.GetCropPlantingsForCropYear(farm, cropYear);
                    // Collects each field's unrounded product totals, so farm totals are summed
                    // from exact values rather than from displayed text.
                    List<FarmSprayingReportProductTotal> allFieldTotals = new List<FarmSprayingReportProductTotal>();
                    foreach (CropRecordsPCL.Models.ICropPlanting cropPlanting in cropPlantings)
                    {
                        List<string> jobChange = new List<string>();

                        FarmSprayingReportField farmSprayingReportField = new FarmSprayingReportField
                        {
                            AcresNominal = cropPlanting.Acres.ToString("0.##"),
                            FieldName = cropPlanting.IField.FieldName,
                            Crop = cropPlanting.CropsAndVarietiesPlantedString()
                        };

                        string seededStatus = "";
                        string seededDate = "";
                        List<DateRange> seededDates = new List<DateRange>();

                        foreach (CropRecordsPCL.Models.IFieldWorkOrder fieldWorkOrder in cropPlanting.IFieldWorkOrdersWithSpray())
                        {
                            // Completed work orders, including those completed with changes, put
                            // their operations straight on the field. Only these operations reach
                            // the field and farm totals.
                            if (fieldWorkOrder.Completed || fieldWorkOrder.CompletedWithChanges)
                            {
                                foreach (CropRecordsPCL.Models.IFieldOperation fieldOperation in fieldWorkOrder.IFieldOperations())
                                {
                                    FarmSprayingReportSprayOperation sprayOp = new FarmSprayingReportSprayOperation();

                                    // Acres are shown only when the pass differs from the
                                    // planting. On a 160-acre planting, an 80-acre operation shows
                                    // "(80 Acres)" and a 160-acre one shows nothing.
                                    if (fieldOperation.Acres != fieldWorkOrder.ICropPlanting.Acres)
                                    {
                                        sprayOp.Acres = "(" + fieldOperation.Acres.ToString("0.##") + " Acres)";
                                    }
                                    sprayOp.SprayedBy = fieldOperation.IFarmContact.IContact.FullName;
                                    // End-time ticks drive the newest-first sort of the field's
                                    // operations further down.
                                    sprayOp.SortOrderTicks = fieldOperation.EndTimeStamp.Ticks;
                                    if (ShowNotes == true)
                                    {
                                        sprayOp.Notes = fieldOperation.Notes;
                                    }

                                    string Op_startText = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(fieldOperation.StartTimeStamp, farm).ToString("MMM d");
                                    string Op_endText = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(fieldOperation.EndTimeStamp, farm).ToString("MMM d");
                                    // Dates are compared as formatted farm-local text. An
                                    // operation from Jun 3 to Jun 5 shows "Jun 3-Jun 5"; one that
                                    // starts and ends on Jun 3 shows "Jun 3".
                                    if (Op_startText != Op_endText)
                                    {
                                        sprayOp.DateSprayed = Op_startText + "-" + Op_endText;
                                    }
                                    else
                                    {
                                        sprayOp.DateSprayed = Op_startText;
                                    }

                                    foreach (CropRecordsPCL.Models.IFieldOperationProduct fieldOperationProduct in fieldOperation.IFieldOperationProducts())
                                    {
                                        
                                        FarmSprayingReportSpray farmSprayingReportSpray = new FarmSprayingReportSpray();
                                        farmSprayingReportSpray.Product = fieldOperationProduct.HerbicideName;
                                        farmSprayingReportSpray.Rate = fieldOperationProduct.Rate;
                                        farmSprayingReportSpray.RateType = fieldOperationProduct.RateType;
                                        farmSprayingReportSpray.SprayNote = fieldOperationProduct.Notes;
                                        // Each product on this operation is later turned into a
                                        // quantity using these acres.
                                        sprayOp.OrderAcres = fieldOperation.Acres;
                                        sprayOp.Sprays.Add(farmSprayingReportSpray);
                                    }

                                    farmSprayingReportField.SprayOperations.Add(sprayOp);
                                }
                            }
                            else if (fieldWorkOrder.CancelledByConsultant == false && fieldWorkOrder.CancelledByFarmer == false)
                            {
                                // Work orders that are neither completed nor cancelled by either
                                // party become recommended jobs. Cancelled ones leave nothing in
                                // the report.
                                FarmSprayingReportSprayJob sprayJob = new FarmSprayingReportSprayJob();

                                if (fieldWorkOrder.Acres != fieldWorkOrder.ICropPlanting.Acres)
                                {
                                    // Unlike operation acres, job acres are written without
                                    // parentheses, e.g. "80 Acres".
                                    sprayJob.Acres = fieldWorkOrder.Acres.ToString("0.##") + " Acres";
                                }
                                sprayJob.DateRecommended = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(fieldWorkOrder.WorkOrderDate, farm).ToString("MMM d");
                                sprayJob.Notes = fieldWorkOrder.Notes;
                                sprayJob.RecommendedBy = fieldWorkOrder.IFarmContact.IContact.FullName;
                                sprayJob.Window = fieldWorkOrder.WindowText;

                                string priority = fieldWorkOrder.PriorityString;
                                // Only a priority string other than "Normal" gets a label:
                                // "Urgent" becomes "Urgent Priority". Priority and SortOrder are
                                // still copied for every job.
                                if (priority != "Normal")
                                {
                                    sprayJob.SprayJobPriority = priority + " Priority";
                                }

                                CropRecordsPCL.Models.IFieldWorkOrderPriority fieldWorkOrderPriority = fieldWorkOrder.IFieldWorkOrderPriority;
                                sprayJob.Priority = fieldWorkOrderPriority.Priority;
                                sprayJob.SortOrder = fieldWorkOrderPriority.SortOrder;

                                // Raw WorkOrderDate ticks, not converted to farm-local time as
                                // DateRecommended is.
                                sprayJob.WorkOrderDateTicks = fieldWorkOrder.WorkOrderDate.Ticks;
                                farmSprayingReportField.SprayJobs.Add(sprayJob);

                                foreach (CropRecordsPCL.Models.IFieldWorkOrderProduct fieldWorkOrderProduct in fieldWorkOrder.IFieldWorkOrderProducts())
                                {
                                    FarmSprayingReportSpray farmSprayingReportSpray = new FarmSprayingReportSpray();
                                    farmSprayingReportSpray.Product = fieldWorkOrderProduct.HerbicideName;
                                    farmSprayingReportSpray.Rate = fieldWorkOrderProduct.Rate;
                                    farmSprayingReportSpray.RateType = fieldWorkOrderProduct.RateType;
                                    farmSprayingReportSpray.SprayNote = fieldWorkOrderProduct.Notes;
                                    sprayJob.SprayJobSprays.Add(farmSprayingReportSpray);
                                }

                                // Operations already recorded against an open job are nested under
                                // that job. They stay out of the field's SprayOperations, so they
                                // are not sorted with them and are not counted in any totals.
                                foreach (CropRecordsPCL.Models.IFieldOperation fieldOperation in fieldWorkOrder.IFieldOperations())
                                {
                                    FarmSprayingReportSprayOperation sprayOp = new FarmSprayingReportSprayOperation();

                                    if (fieldOperation.Acres != fieldWorkOrder.ICropPlanting.Acres)
                                    {
                                        sprayOp.Acres = "(" + fieldOperation.Acres.ToString("0.##") + " Acres)";
                                    }
                                    sprayOp.SprayedBy = fieldOperation.IFarmContact.IContact.FullName;
                                    sprayOp.SortOrderTicks = fieldOperation.EndTimeStamp.Ticks;
                                    if (ShowNotes == true)
                                    {
                                        sprayOp.Notes = fieldOperation.Notes;
                                    }

                                    string Op_startText = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(fieldOperation.StartTimeStamp, farm).ToString("MMM d");
                                    string Op_endText = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(fieldOperation.EndTimeStamp, farm).ToString("MMM d");
                                    if (Op_startText != Op_endText)
                                    {
                                        sprayOp.DateSprayed = Op_startText + "-" + Op_endText;
                                    }
                                    else
                                    {
                                        sprayOp.DateSprayed = Op_startText;
                                    }

                                    foreach (CropRecordsPCL.Models.IFieldOperationProduct fieldOperationProduct in fieldOperation.IFieldOperationProducts())
                                    {                                        
                                        FarmSprayingReportSpray farmSprayingReportSpray = new FarmSprayingReportSpray();
                                        farmSprayingReportSpray.Product = fieldOperationProduct.HerbicideName;
                                        farmSprayingReportSpray.Rate = fieldOperationProduct.Rate;
                                        farmSprayingReportSpray.RateType = fieldOperationProduct.RateType;
                                        farmSprayingReportSpray.SprayNote = fieldOperationProduct.Notes;
                                        sprayOp.OrderAcres = fieldOperation.Acres;
                                        sprayOp.Sprays.Add(farmSprayingReportSpray);
                                    }
                                    sprayJob.SprayJobOperations.Add(sprayOp);
                                }
                            }
                        }

                        if (ShowNotes == true)
                        {
                            foreach (string change in jobChange)
                            {
                                FarmSprayingReportJobChange reportJobChange = new FarmSprayingReportJobChange();
                                reportJobChange.ChangeString = change;
                                farmSprayingReportField.JobChanges.Add(reportJobChange);
                            }
                        }                       

                        seededDate = DateRangeHelper.DateRangesToDateString(seededDates, farm);
                        farmSprayingReportField.SeededStatus = seededStatus;
                        farmSprayingReportField.SeededDate = seededDate;

                        if (farmSprayingReportField.SprayOperations.Count > 0)
                        {
                            // An ascending sort on end ticks followed by Reverse gives
                            // newest-first order. List.Sort is not stable, so operations with
                            // equal end times may come out in either order.
                            farmSprayingReportField.SprayOperations.Sort
                            (
                                delegate (FarmSprayingReportSprayOperation op1, FarmSprayingReportSprayOperation op2)
                                {
                                    return op1.SortOrderTicks.CompareTo(op2.SortOrderTicks);
                                }
                            );
                            farmSprayingReportField.SprayOperations.Reverse();
                        }

                        // Raw totals are kept in ProductTotallerCollection for the farm roll-up,
                        // and formatted copies go to SprayTotals. Clearing first leaves the
                        // collection holding only this calculation.
                        var fieldSprayTotals = CalculateFarmSprayingReportFieldSprayTotals(farmSprayingReportField);
                        farmSprayingReportField.ProductTotallerCollection.Clear();
                        farmSprayingReportField.ProductTotallerCollection.AddRange(fieldSprayTotals);
                        CreateFieldSprayTotalsXML(farmSprayingReportField, fieldSprayTotals);                        

                        farmSprayingReportFarm.Fields.Add(farmSprayingReportField);

                        // Reads back the collection just filled, adding this field's unrounded
                        // totals to the farm's pool.
                        allFieldTotals.AddRange(farmSprayingReportField.ProductTotallerCollection);
                    }

                    // Runs once per farm, after all its fields are built, because it needs every
                    // field's totals.
                    CreateFarmSprayTotallers(farmSprayingReportFarm, allFieldTotals);

                    report.Farms.Add(farmSprayingReportFarm);
                }
            }
        }

        return report;
    }

    /// <summary>
    /// Clears SprayTotals before refilling, so a repeat call for the same field replaces rows
    /// instead of duplicating them; rows keep the order of sprayTotals. "0.#" rounds to one
    /// decimal: 12.36 becomes "12.4" and 12.0 becomes "12".
    /// </summary>
    public void CreateFieldSprayTotalsXML(FarmSprayingReportField farmSprayingReportField, IEnumerable<FarmSprayingReportProductTotal> sprayTotals)
    {
        farmSprayingReportField.SprayTotals.Clear();

        foreach (FarmSprayingReportProductTotal productTotal in sprayTotals)
        {
            FarmSprayingReportFieldSprayTotal farmSprayingReportFieldSprayTotal = new FarmSprayingReportFieldSprayTotal();
            farmSprayingReportFieldSprayTotal.ProductName = productTotal.ProductName;
            farmSprayingReportFieldSprayTotal.Total = productTotal.Total.ToString("0.#");
            farmSprayingReportFieldSprayTotal.Unit = productTotal.Unit;
            farmSprayingReportField.SprayTotals.Add(farmSprayingReportFieldSprayTotal);
        }
    }

    /// <summary>
    /// Groups by product name and unit, so one product recorded in two units gives two rows. A
    /// field with no completed operations returns an empty list.
    /// </summary>
    public static List<FarmSprayingReportProductTotal> CalculateFarmSprayingReportFieldSprayTotals(FarmSprayingReportField farmSprayingReportField)
    {
        // Each spray is paired with its parent operation's OrderAcres, so its rate becomes a
        // product quantity for that operation's acres before the sum. Groups appear in the order
        // their first spray is met.
        return farmSprayingReportField.SprayOperations
        .SelectMany(s => s.Sprays.Select(rs => CreateProductTotaller(rs, s.OrderAcres)))
        .GroupBy(g => new { Name = g.productName, Unit = g.rateTotal.TotalQuantityUnit })
        .Select(st => new FarmSprayingReportProductTotal(st.Key.Name, st.Sum(v => v.rateTotal.TotalQuantityOfProduct), st.Key.Unit))
        .ToList();
    }

    static (string productName, RateTotal rateTotal) CreateProductTotaller(FarmSprayingReportSpray farmReportSpray, double orderAcres)
    {
        (string productName, RateTotal rateTotal) productTotaller = (farmReportSpray.Product,
        Spraying_Helper.GetTotalProduct(Convert.ToDouble(farmReportSpray.Rate), farmReportSpray.RateType, orderAcres));
        return productTotaller;
    }

    /// <summary>
    /// Regroups per-field totals by product name and unit across the farm and sums the unrounded
    /// values. Two fields each showing "1" for 1.04 give a farm total of "2.1", not "2". Rows are
    /// appended without clearing FarmSprayTotals, so this expects one call per farm object.
    /// </summary>
    void CreateFarmSprayTotallers(FarmSprayingReportFarm farmSprayingReportFarm, IEnumerable<FarmSprayingReportProductTotal> productTotals)
    {
        var x = productTotals.GroupBy(g =>
        new
        {
            Name = g.ProductName,
            Unit = g.Unit
        })
        .Select(x => new FarmSprayingReportProductTotal(x.Key.Name, x.Sum(t => t.Total), x.Key.Unit));

        // The grouping query is deferred and is evaluated here, once.
        foreach (var y in x)
        {
            FarmSprayingReportFarmSprayTotal farmSprayingReportFarmSprayTotal = new FarmSprayingReportFarmSprayTotal();
            farmSprayingReportFarmSprayTotal.ProductName = y.ProductName;
            farmSprayingReportFarmSprayTotal.Total = y.Total.ToString("0.#");
            farmSprayingReportFarmSprayTotal.Unit = y.Unit;
            farmSprayingReportFarm.FarmSprayTotals.Add(farmSprayingReportFarmSprayTotal);
        }
    }
}

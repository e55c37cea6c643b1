/*
 * Builds a FarmHarvestingReportXML for the selected farms and crop year. The header gets the
 * consultant's logo, or a placeholder image, and the footer gets the print date, the consultant's
 * name and cell number. Each farm gets one field row per crop planting returned by the farm
 * repository. A row's status comes from the planting's harvest percentage, and its date text from
 * the time spans of every operation in its harvesting work orders. When showNotes is set, the row
 * also carries operation notes and the changes of work orders completed with changes. The loader
 * keeps only its three injected services, so each call builds a new report.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

namespace CropRecordsPCL.Models
{
    [SRDISingleton]
    public class FarmHarvestingReportXMLLoader
    {
        private ITempDirectoryPaths TempDirectoryPaths;
        private IFarmRepository FarmRepository;
        private CropRecordsPCL.Reports.ReportsHelper ReportsHelper;

        public FarmHarvestingReportXMLLoader(ITempDirectoryPaths tempDirectoryPaths, IFarmRepository farmRepository, CropRecordsPCL.Reports.ReportsHelper reportsHelper)
        {
            this.TempDirectoryPaths = tempDirectoryPaths;
            this.FarmRepository = farmRepository;
            this.ReportsHelper = reportsHelper;
        }

        public FarmHarvestingReportXML LoadReport(List<IFarm> farmSelections, int cropYear, IClientDeviceUser clientDeviceUser, bool showNotes)
        {
            var harvestingReport = new FarmHarvestingReportXML();
            // Assigned first, because the logo steps below pass the report's TempDirectoryPath as
            // the folder to write image files into.
            harvestingReport.TempDirectoryPaths = TempDirectoryPaths;

            var consultant = clientDeviceUser.IContact();
            var logoReference = consultant.ILogoFileReference();
            // The logo is copied only when a reference exists and is marked as present in the
            // database.
            if (logoReference != null && logoReference.ExistsInDatabase == true)
            {
                harvestingReport.ReportHeader.ConsultantLogo = logoReference.CopyToTemporaryFile(harvestingReport.TempDirectoryPath);
            }
            // Covers two cases: a copy that returned a path with no file behind it, and no copy at
            // all with ConsultantLogo naming no existing file. In both cases a placeholder JPG is
            // written into the same temp folder.
            if (System.IO.File.Exists(harvestingReport.ReportHeader.ConsultantLogo) == false)
            {
                harvestingReport.ReportHeader.ConsultantLogo = ReportsHelper.GetPlaceholderJPG(new FilePathApp(harvestingReport.TempDirectoryPath));
            }
            // Backslashes become forward slashes, so a path such as C:\tmp\logo.jpg is written as
            // C:/tmp/logo.jpg.
            harvestingReport.ReportHeader.ConsultantLogo = harvestingReport.ReportHeader.ConsultantLogo.Replace("\\", "/");

            // Uses the device's local clock and the current culture's long date pattern.
            harvestingReport.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
            harvestingReport.ReportFooter.ConsultantInfoLine1 = consultant.FullName;
            // Joins "cell", CharCodes.colon and the cellular number with no spaces added.
            harvestingReport.ReportFooter.ConsultantInfoLine2 = "cell" + CharCodes.colon + consultant.Cellular;


            // A null selection list still returns a report with header and footer, but with no
            // farms.
            if (farmSelections != null)
            {
                foreach (var farmSelection in farmSelections)
                {
                    // Selections with an empty FarmID are skipped entirely. A farm with no
                    // plantings in the crop year is still added, with an empty Fields list.
                    if (farmSelection.FarmID != Guid.Empty)
                    {
                        var reportFarm = new FarmHarvestingReportFarm();
                        reportFarm.FarmName = farmSelection.FarmName;
                        foreach (var planting in FarmRepository.GetCropPlantingsForCropYear(farmSelection, cropYear))
                        {
                            // Gathers changes from every harvesting work order of this planting
                            // before any of them are copied to the row.
                            List<string> jobChanges = new List<string>();

                            var reportField = new FarmHarvestingReportField();
                            // The "0.##" format rounds to two decimals and drops trailing zeros:
                            // 160.0 gives "160" and 52.257 gives "52.26".
                            reportField.AcresNominal = planting.Acres.ToString("0.##");
                            reportField.FieldName = planting.IField.FieldName;
                            reportField.Crop = planting.CropsAndVarietiesPlantedString();

                            string harvestStatus = "";
                            string harvestedDate = "";

                            // Exactly 100 means "Harvested" and anything above 0 means "Partly
                            // Harvested". A value of 0 or less leaves the status blank.
                            if (planting.HarvestPercentComplete == 100)
                                harvestStatus = "Harvested";
                            else if (planting.HarvestPercentComplete > 0)
                                harvestStatus = "Partly Harvested";

                            // Start and end times of every operation are collected whether or not
                            // notes are shown, because the harvested date text is built from them.
                            List<DateRange> dateRanges = new List<DateRange>();
                            foreach (var fieldWorkOrder in planting.IFieldWorkOrdersWithHarvesting())
                            {
                                if (fieldWorkOrder.CompletedWithChanges == true)
                                {
                                    foreach (var change in fieldWorkOrder.IGetChangesList())
                                    {
                                        jobChanges.Add(change);
                                    }
                                }
                                foreach (var fieldOperation in fieldWorkOrder.IFieldOperations())
                                {
                                    var dateRange = new DateRange();
                                    dateRange.StartDate = fieldOperation.StartTimeStamp;
                                    dateRange.EndDate = fieldOperation.EndTimeStamp;
                                    dateRanges.Add(dateRange);

                                    if (showNotes == true)
                                    {
                                        // Only non-empty notes become entries. The note date is
                                        // the operation start converted by
                                        // IFarm_Manager.ToFarmLocalTime for this farm and printed
                                        // as month and day, for example "Jun 5".
                                        if (fieldOperation.Notes != "")
                                        {
                                            var note = new FarmHarvestingReportHarvestingNote();
                                            note.NoteAuthor = fieldOperation.IFarmContact.IContact.FullName;
                                            note.NoteDate = IFarm_Manager.ToFarmLocalTime(fieldOperation.StartTimeStamp, farmSelection).ToString("MMM d");
                                            note.NoteText = fieldOperation.Notes;
                                            reportField.HarvestingNotes.Add(note);
                                        }
                                    }
                                }
                            }
                            // When showNotes is false, job changes are left out of the row
                            // altogether.
                            if (showNotes == true)
                            {
                                foreach (string jobChange in jobChanges)
                                {
                                    var xmlJobChange = new FarmHarvestingReportJobChange();
                                    xmlJobChange.ChangeString = jobChange;
                                    reportField.JobChanges.Add(xmlJobChange);
                                }
                            }

                            // With no harvesting work orders, an empty list is passed, and
                            // DateRangeHelper decides the resulting text.
                            harvestedDate = DateRangeHelper.DateRangesToDateString(dateRanges, farmSelection);

                            reportField.HarvestedStatus = harvestStatus;
                            reportField.HarvestedDate = harvestedDate;

                            reportFarm.Fields.Add(reportField);
                        }
                        harvestingReport.Farms.Add(reportFarm);
                    }
                }
            }
            return harvestingReport;
        }
    }
}

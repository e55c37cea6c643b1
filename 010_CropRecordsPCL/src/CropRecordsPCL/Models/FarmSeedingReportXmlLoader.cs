/*
 * Assembles a FarmSeedingReportXML for a set of farms and one crop year. It resolves the
 * consultant logo, falling back to a placeholder image, and fills the footer with the print date
 * and the consultant's name and cell number. For each farm it then walks the crop plantings from
 * the farm repository, adding one field row per planting. A row's status comes from
 * SeedingPercentComplete, and its date text from the operation time spans of the planting's
 * seeding work orders. Notes and job changes are added only when showNotes is true. No state is
 * kept between calls apart from the injected services.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

namespace CropRecordsPCL.Models
{
    [SRDISingleton]
    public class FarmSeedingReportXmlLoader
    {
        private ITempDirectoryPaths TempDirectoryPaths;
        private IFarmRepository FarmRepository;
        private CropRecordsPCL.Reports.ReportsHelper ReportsHelper;

        public FarmSeedingReportXmlLoader(ITempDirectoryPaths tempDirectoryPaths, IFarmRepository farmRepository, CropRecordsPCL.Reports.ReportsHelper reportsHelper)
        {
            this.TempDirectoryPaths = tempDirectoryPaths;
            this.FarmRepository = farmRepository;
            this.ReportsHelper = reportsHelper;
        }

        public FarmSeedingReportXML LoadReport(List<IFarm> farmSelections, int cropYear, IClientDeviceUser clientDeviceUser, bool showNotes)
        {
            var seedingReport = new FarmSeedingReportXML();
            // Must come before the logo handling, which reads the report's TempDirectoryPath as
            // the destination for the copied or placeholder image.
            seedingReport.TempDirectoryPaths = TempDirectoryPaths;

            var consultant = clientDeviceUser.IContact();
            var logoReference = consultant.ILogoFileReference();
            // The logo file is copied out only when the reference is non-null and ExistsInDatabase
            // is true.
            if (logoReference != null && logoReference.ExistsInDatabase == true)
            {
                seedingReport.ReportHeader.ConsultantLogo = logoReference.CopyToTemporaryFile(seedingReport.TempDirectoryPath);
            }
            // This check runs after the copy attempt, so a failed copy or a skipped copy both end
            // up with a placeholder JPG in the temp folder.
            if (System.IO.File.Exists(seedingReport.ReportHeader.ConsultantLogo) == false)
            {
                seedingReport.ReportHeader.ConsultantLogo = ReportsHelper.GetPlaceholderJPG(new FilePathApp(seedingReport.TempDirectoryPath));
            }
            // Backslashes in the path are turned into forward slashes, for example C:\tmp\logo.jpg
            // becomes C:/tmp/logo.jpg.
            seedingReport.ReportHeader.ConsultantLogo = seedingReport.ReportHeader.ConsultantLogo.Replace("\\", "/");

            // The print date uses the local clock and the culture's long date format.
            seedingReport.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
            seedingReport.ReportFooter.ConsultantInfoLine1 = consultant.FullName;
            // Concatenates "cell", CharCodes.colon and the cellular number with nothing in
            // between.
            seedingReport.ReportFooter.ConsultantInfoLine2 = "cell" + CharCodes.colon + consultant.Cellular;


            // When farmSelections is null, the report has only header and footer data.
            if (farmSelections != null)
            {
                foreach (var farmSelection in farmSelections)
                {
                    // A selection whose FarmID is Guid.Empty contributes nothing. A farm without
                    // plantings for the crop year still appears, with no fields.
                    if (farmSelection.FarmID != Guid.Empty)
                    {
                        var reportFarm = new FarmSeedingReportFarm();
                        reportFarm.FarmName = farmSelection.FarmName;
                        foreach (var planting in FarmRepository.GetCropPlantingsForCropYear(farmSelection, cropYear))
                        {
                            // Accumulates the changes from all seeding work orders of this
                            // planting.
                            List<string> jobChanges = new List<string>();

                            var reportField = new FarmSeedingReportField();
                            // Formats the acres with at most two decimals and no trailing zeros,
                            // for example 80.0 as "80" and 12.346 as "12.35".
                            reportField.AcresNominal = planting.Acres.ToString("0.##");
                            reportField.FieldName = planting.IField.FieldName;
                            reportField.Crop = planting.CropsAndVarietiesPlantedString();

                            string seededStatus = "";
                            string seededDate = "";

                            // 100 gives "Seeded" and 1 to 99 gives "Partly Seeded". A value of 0
                            // or below leaves an empty status.
                            if (planting.SeedingPercentComplete == 100)
                                seededStatus = "Seeded";
                            else if (planting.SeedingPercentComplete > 0)
                                seededStatus = "Partly Seeded";

                            // The spans of all operations are kept even when notes are off,
                            // because they feed the seeded date string.
                            List<DateRange> dateRanges = new List<DateRange>();
                            foreach (var fieldWorkOrder in planting.IFieldWorkOrdersWithSeeding())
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
                                        // Empty notes are skipped. The note date is the operation
                                        // start, adjusted by IFarm_Manager.ToFarmLocalTime for
                                        // this farm and formatted "MMM d", such as "Apr 28".
                                        if (fieldOperation.Notes != "")
                                        {
                                            var note = new FarmSeedingReportSeedingNote();
                                            note.NoteAuthor = fieldOperation.IFarmContact.IContact.FullName;
                                            note.NoteDate = IFarm_Manager.ToFarmLocalTime(fieldOperation.StartTimeStamp, farmSelection).ToString("MMM d");
                                            note.NoteText = fieldOperation.Notes;
                                            reportField.SeedingNotes.Add(note);
                                        }
                                    }
                                }
                            }
                            // When showNotes is false, the accumulated changes are discarded
                            // rather than written.
                            if (showNotes == true)
                            {
                                foreach (string jobChange in jobChanges)
                                {
                                    var xmlJobChange = new FarmSeedingReportJobChange();
                                    xmlJobChange.ChangeString = jobChange;
                                    reportField.JobChanges.Add(xmlJobChange);
                                }
                            }

                            // If the planting has no seeding work orders, the list is empty, and
                            // the returned text is whatever DateRangeHelper gives for that.
                            seededDate = DateRangeHelper.DateRangesToDateString(dateRanges, farmSelection);

                            reportField.SeededStatus = seededStatus;
                            reportField.SeededDate = seededDate;

                            reportFarm.Fields.Add(reportField);
                        }
                        seedingReport.Farms.Add(reportFarm);
                    }
                }
            }
            return seedingReport;
        }
    }
}

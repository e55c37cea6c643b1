/*
 * Builds the data object for a variable-rate prescription export report: one page header and
 * footer describing the current user and farm, plus one row per crop planting. LoadReport does all
 * the work in one pass, reading the logged-in contact and its logo first, then walking the
 * plantings in the given order. For each planting it groups the prescription exports by type and,
 * for each of five type strings, reports only the newest export's contact name and local date. The
 * injected helpers are set once in the constructor and only read afterwards.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace CropRecordsPCL.Reports
{
    [SRDISingleton]
    public class VariableRateExportReportXMLLoader
    {
        /// <summary>
        /// Set only by the constructor, so every LoadReport call shares the same temp-path source,
        /// user lookup and report helper.
        /// </summary>
        ITempDirectoryPaths _tempDirectoryPaths;
        IClientDeviceUser _clientDeviceUser;
        ReportsHelper _reportsHelper;
        public VariableRateExportReportXMLLoader(ITempDirectoryPaths tempDirectoryPaths, IClientDeviceUser clientDeviceUser, ReportsHelper reportsHelper)
        {
            _tempDirectoryPaths = tempDirectoryPaths;
            _clientDeviceUser = clientDeviceUser;
            _reportsHelper = reportsHelper;
        }
        /// <summary>
        /// Returns a new report on every call; cropPlantings must be non-null and each planting's
        /// IField non-null, since both are dereferenced without checks, while an empty list yields
        /// a report with no rows.
        /// </summary>
        public VariableRateExportReportXML LoadReport(IFarm farm, List<ICropPlanting> cropPlantings, int cropYear)
        {
            var report = new VariableRateExportReportXML();
            report.TempDirectoryPaths = _tempDirectoryPaths;
            // The clock is read once so the header and footer carry the same date string,
            // formatted by the current culture's long date pattern.
            var now = DateTime.Now;
            var date = now.ToLongDateString();

            var cu = _clientDeviceUser.IContact();                                                                              //user is Consultant


            var cuLogo = cu.ILogoFileReference();
            // The logo is copied into this report's temp directory only when the contact has a
            // logo reference that is stored in the database.
            if (cuLogo != null && cuLogo.ExistsInDatabase)
            {
                report.PageHeader.ConsultantLogo = cuLogo.CopyToTemporaryFile(report.TempDirectoryPath);
            }
            // This check also covers a failed or skipped copy, because File.Exists returns false
            // for a null, empty or missing path; the placeholder JPG is then written into the same
            // temp directory.
            if (!System.IO.File.Exists(report.PageHeader.ConsultantLogo))
            {
                report.PageHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }
            // Backslashes are turned into forward slashes, so a path such as tmp\logo.jpg becomes
            // tmp/logo.jpg.
            report.PageHeader.ConsultantLogo = report.PageHeader.ConsultantLogo.Replace("\\", "/");
            report.PageHeader.ConsultantInfoLine1 = cu.FullName;
            // The prefix is always written, so a contact with no cell number still shows "cell:".
            report.PageHeader.ConsultantInfoLine2 = "cell:" + cu.Cellular;
            report.PageHeader.Date = date;
            report.PageHeader.FarmName = farm.FarmName;
            report.PageFooter.ReportDate = date;
            report.PageFooter.ConsultantInfoLine1 = cu.FullName;
            report.PageFooter.ConsultantInfoLine2 = "cell:" + cu.Cellular;

            foreach (var cp in cropPlantings)
            {
                var row = new VariableRateExportReportCropPlanting();
                row.FieldName = cp.IField.FieldName;
                row.CurrentCrop = cp.CropsAndVarietiesPlantedString();

                // Exports whose PrescriptionType matches none of the five strings below are never
                // shown on the row.
                var prescriptionExports = cp.IVariableRatePrescriptionExports();

                // Each list is sorted newest first by tick count, so index 0 is the most recent
                // export of that type.
                var anhydrousExports = prescriptionExports.Where(t => t.PrescriptionType == "Anhydrous").OrderByDescending(o => o.ExportTimeStampTicks).ToList();
                var drillExports = prescriptionExports.Where(t => t.PrescriptionType == "Drill").OrderByDescending(o => o.ExportTimeStampTicks).ToList();
                var floaterExports = prescriptionExports.Where(t => t.PrescriptionType == "Floater").OrderByDescending(o => o.ExportTimeStampTicks).ToList();
                var planterExports = prescriptionExports.Where(t => t.PrescriptionType == "Planter").OrderByDescending(o => o.ExportTimeStampTicks).ToList();
                var sprayerExports = prescriptionExports.Where(t => t.PrescriptionType == "Sprayer").OrderByDescending(o => o.ExportTimeStampTicks).ToList();

                // The five blocks below differ only in the type list they read and the row fields
                // they fill.
                if (anhydrousExports.Count > 0)
                {
                    var export = anhydrousExports[0];
                    var farmContactUser = export.IFarmContact;
                    // Only the newest export is checked: if it has no farm contact, that type's
                    // fields keep their defaults even when an older export has one.
                    if (farmContactUser != null)
                    {
                        // The stored ticks are read as UTC and turned into local time before
                        // formatting, so the printed day follows the device's time zone.
                        var serverTime = new DateTime(export.ExportTimeStampTicks, DateTimeKind.Utc);
                        row.N_Desc = IContact_Manager.FirstNameAndInitial(farmContactUser.IContact) + " ";
                        // The format gives a four-digit year, abbreviated month name and day
                        // without a leading zero, all run together.
                        row.N_Desc_Date = string.Format("{0}", serverTime.ToLocalTime().ToString("yyyyMMMd"));
                    }
                }
                if (drillExports.Count > 0)
                {
                    var export = drillExports[0];
                    var farmContactUser = export.IFarmContact;
                    if (farmContactUser != null)
                    {
                        var serverTime = new DateTime(export.ExportTimeStampTicks, DateTimeKind.Utc);
                        row.D_Desc = IContact_Manager.FirstNameAndInitial(farmContactUser.IContact) + " ";
                        row.D_Desc_Date = string.Format("{0}", serverTime.ToLocalTime().ToString("yyyyMMMd"));
                    }
                }
                if (floaterExports.Count > 0)
                {
                    var export = floaterExports[0];
                    var farmContactUser = export.IFarmContact;
                    if (farmContactUser != null)
                    {
                        var serverTime = new DateTime(export.ExportTimeStampTicks, DateTimeKind.Utc);
                        row.F_Desc = IContact_Manager.FirstNameAndInitial(farmContactUser.IContact) + " ";
                        row.F_Desc_Date = string.Format("{0}", serverTime.ToLocalTime().ToString("yyyyMMMd"));
                    }
                }
                if (planterExports.Count > 0)
                {
                    var export = planterExports[0];
                    var farmContactUser = export.IFarmContact;
                    if (farmContactUser != null)
                    {
                        var serverTime = new DateTime(export.ExportTimeStampTicks, DateTimeKind.Utc);
                        row.Planter_Desc = IContact_Manager.FirstNameAndInitial(farmContactUser.IContact) + " ";
                        row.Planter_Desc_Date = string.Format("{0}", serverTime.ToLocalTime().ToString("yyyyMMMd"));
                    }
                }
                if (sprayerExports.Count > 0)
                {
                    var export = sprayerExports[0];
                    var farmContactUser = export.IFarmContact;
                    if (farmContactUser != null)
                    {
                        var serverTime = new DateTime(export.ExportTimeStampTicks, DateTimeKind.Utc);
                        row.Sprayer_Desc = IContact_Manager.FirstNameAndInitial(farmContactUser.IContact) + " ";
                        row.Sprayer_Desc_Date = string.Format("{0}", serverTime.ToLocalTime().ToString("yyyyMMMd"));
                    }
                }


                // A row is added for every planting, even one without any exports.
                report.CropPlantingRows.Add(row);
            }
            return report;
        }

    }
}

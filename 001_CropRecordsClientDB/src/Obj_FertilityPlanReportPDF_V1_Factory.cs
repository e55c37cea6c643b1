/*
 * Applies a received V1 fertility plan report PDF revision to the local fertilityplanreportpdfs
 * data. Both overloads deserialize revision.ObjectData into Obj_FertilityPlanReportPDF_V1 and
 * always copy the id and the Deleted flag. They copy the plan, date, file, contact and farm ids
 * only when the revision is not a deletion. Any exception is caught, logged through the injected
 * logger and returned as Success false with the exception text.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FertilityPlanReportPDF_V1_Factory
    {
        private ILogger<Obj_FertilityPlanReportPDF_V1_Factory> _logger;

        public Obj_FertilityPlanReportPDF_V1_Factory(ILogger<Obj_FertilityPlanReportPDF_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Direct path: the constructor loads the stored row, which clears the id when none exists,
        /// so the id is set again afterwards. The object and a database revision built from it then
        /// go to FertilityPlanReportPDF.Save(Revision). For a deletion the stored field values stay
        /// as loaded.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            try
            {
                Obj_FertilityPlanReportPDF_V1 syncobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilityPlanReportPDF_V1>(revision.ObjectData);
                FertilityPlanReportPDF FertilityPlanReport = new FertilityPlanReportPDF(revision.DBInfo, syncobj.FertilityPlanReportPDFID);
                FertilityPlanReport.FertilityPlanReportPDFID = syncobj.FertilityPlanReportPDFID;
                if (!revision.Deleted)
                {
                    FertilityPlanReport.FertilityPlanID = syncobj.FertilityPlanID;
                    FertilityPlanReport.ReportDate = DateTime.SpecifyKind(syncobj.ReportDate, DateTimeKind.Utc);
                    FertilityPlanReport.FileReferenceID = syncobj.FileReferenceID;
                    FertilityPlanReport.FarmContactID = syncobj.FarmContactID;
                    FertilityPlanReport.FarmID = syncobj.FarmID;
                }

                FertilityPlanReport.Deleted = revision.Deleted;
                Revision databaserevision = revision.ToDatabaseRevision(syncobj.FertilityPlanReportPDFID, FertilityPlanReport);
                // DO NOT save the FertilityPlanReport with the same revision, triggers Forwarding
                FertilityPlanReport.Save(databaserevision);

                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_FertilityPlanReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());

            }
            return r;
        }

        /// <summary>
        /// Batched path: nothing is written here; the row and then its fast revision are appended
        /// to FastUpdates. A deletion leaves the other fields at their defaults, so if the row is
        /// written with FastInsert2 it is stored with empty GUIDs, its build time as report date
        /// and deleted = 1.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            try
            {

                Obj_FertilityPlanReportPDF_V1 syncobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilityPlanReportPDF_V1>(revision.ObjectData);
                FertilityPlanReportPDF_FastUpdate fr = new FertilityPlanReportPDF_FastUpdate();
                fr.FertilityPlanReportPDFID = syncobj.FertilityPlanReportPDFID;
                if (!revision.Deleted)
                {
                    fr.FertilityPlanID = syncobj.FertilityPlanID;
                    // SpecifyKind marks the date as UTC without converting it, matching the UTC
                    // kind that Load gives stored dates.
                    fr.ReportDate = DateTime.SpecifyKind(syncobj.ReportDate, DateTimeKind.Utc);
                    fr.FileReferenceID = syncobj.FileReferenceID;
                    fr.FarmContactID = syncobj.FarmContactID;
                    fr.FarmID = syncobj.FarmID;
                }
                fr.Deleted = revision.Deleted;
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(syncobj.FertilityPlanReportPDFID, fr.TableName);
                FastUpdates.Add(fr);
                FastUpdates.Add(databaserevision);

                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_FertilityPlanReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return r;
        }
    }
}

/*
 * Applies a received V1 crop report PDF revision to the local database, either directly or by
 * queuing batched writes. Both overloads deserialize the revision's JSON into Obj_CropReportPDF_V1
 * and copy the id, but copy the data fields only when the revision is not a deletion. Every
 * failure is caught, logged and returned as Success false with the exception text.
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
    internal class Obj_CropReportPDF_V1_Factory
    {
        private ILogger<Obj_CropReportPDF_V1_Factory> _logger;

        public Obj_CropReportPDF_V1_Factory(ILogger<Obj_CropReportPDF_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Direct path: loads any existing row with that id, overlays the received fields, then
        /// hands the object and a database revision built from it to Save(Revision) rather than
        /// Save(); for a deletion the values loaded from the database are kept.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            try
            {
                Obj_CropReportPDF_V1 syncobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropReportPDF_V1>(revision.ObjectData);
                CropReportPDF CropReport = new CropReportPDF(revision.DBInfo, syncobj.CropReportPDFID);
                CropReport.CropReportPDFID = syncobj.CropReportPDFID;
                if (!revision.Deleted)
                {
                    CropReport.CropReportID = syncobj.CropReportID;
                    // SpecifyKind relabels the received date as UTC without shifting it, so the
                    // clock reading sent by the other side is stored unchanged.
                    CropReport.ReportDate = DateTime.SpecifyKind(syncobj.ReportDate, DateTimeKind.Utc);
                    CropReport.FileReferenceID = syncobj.FileReferenceID;
                    CropReport.FarmContactID = syncobj.FarmContactID;
                    CropReport.FarmID = syncobj.FarmID;
                }

                CropReport.Deleted = revision.Deleted;
                Revision databaserevision = revision.ToDatabaseRevision(syncobj.CropReportPDFID, CropReport);
                // DO NOT save the CropReport with the same revision, triggers Forwarding
                CropReport.Save(databaserevision);

                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_CropReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return r;
        }

        /// <summary>
        /// Batched path: writes nothing itself but appends the row object and then its fast
        /// revision to FastUpdates, in that order, for the caller to run; for a deletion the row
        /// carries only its id and Deleted, and the other fields keep CropReportPDF_FastUpdate's
        /// defaults.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            try
            {

                Obj_CropReportPDF_V1 syncobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropReportPDF_V1>(revision.ObjectData);
                CropReportPDF_FastUpdate cr = new CropReportPDF_FastUpdate();
                cr.CropReportPDFID = syncobj.CropReportPDFID;
                if (!revision.Deleted)
                {
                    cr.CropReportID = syncobj.CropReportID;
                    cr.ReportDate = DateTime.SpecifyKind(syncobj.ReportDate, DateTimeKind.Utc);
                    cr.FileReferenceID = syncobj.FileReferenceID;
                    cr.FarmContactID = syncobj.FarmContactID;
                    cr.FarmID = syncobj.FarmID;
                }
                cr.Deleted = revision.Deleted;
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(syncobj.CropReportPDFID, cr.TableName);
                FastUpdates.Add(cr);
                FastUpdates.Add(databaserevision);

                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_CropReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return r;
        }
    }
}

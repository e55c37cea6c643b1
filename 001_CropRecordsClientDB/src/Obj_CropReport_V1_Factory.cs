/*
 * Applies a received V1 crop report revision, either by saving it at once or by queuing it for a
 * batched write. Both overloads deserialize revision.ObjectData into Obj_CropReport_V1, copy every
 * field whether or not the revision is a deletion, and then set Deleted from the revision.
 * Failures are caught and returned as Success false with the exception text; this factory has no
 * logger, so nothing else records them.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_CropReport_V1_Factory
    {

        /// <summary>
        /// Direct path: constructs CropReport from the database by id, overwrites it with the
        /// received values, and passes it, with a database revision built from it, to
        /// Save(Revision).
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            try
            {

                Obj_CropReport_V1 syncobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropReport_V1>(revision.ObjectData);
                CropReport CropReport = new CropReport(revision.DBInfo, syncobj.CropReportID);
                CropReport.CropReportID = syncobj.CropReportID;
                    CropReport.FarmContactID = syncobj.FarmContactID;
                    CropReport.ReportDataJSON = syncobj.ReportDataJSON;
                    CropReport.Description = syncobj.Description;
                    CropReport.ReportDataVersion = syncobj.ReportDataVersion;
                    // CropYear arrives as a string; when it does not parse as an int, for example
                    // null, empty or "abc", the property is left as it was, so the stored or
                    // default year survives, while "12" sets 12.
                    int CropYear = 0;
                    if (int.TryParse(syncobj.CropYear, out CropYear))
                    {
                        CropReport.CropYear = CropYear;
                    }
                    CropReport.FarmID = syncobj.FarmID;
                    CropReport.ReportDate = DateTime.SpecifyKind(syncobj.ReportDate, DateTimeKind.Utc);
                    CropReport.CropReportTitle = syncobj.CropReportTitle;

                CropReport.Deleted = revision.Deleted;
                Revision databaserevision = revision.ToDatabaseRevision(syncobj.CropReportID, CropReport);
                // DO NOT save the CropReport with the same revision, triggers Forwarding
                CropReport.Save(databaserevision);

                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_CropReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return r;
        }

        /// <summary>
        /// Batched path: builds a CropReport_FastUpdate without touching the database and appends
        /// it, followed by its fast revision, to FastUpdates for the caller to execute.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            try
            {

                Obj_CropReport_V1 syncobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropReport_V1>(revision.ObjectData);
                CropReport_FastUpdate cr = new CropReport_FastUpdate();
                cr.CropReportID = syncobj.CropReportID;
                    cr.FarmContactID = syncobj.FarmContactID;
                    cr.ReportDataJSON = syncobj.ReportDataJSON;
                    cr.Description = syncobj.Description;
                    cr.ReportDataVersion = syncobj.ReportDataVersion;
                    int CropYear = 0;
                    if (int.TryParse(syncobj.CropYear, out CropYear))
                    {
                        cr.CropYear = CropYear;
                    }
                    cr.FarmID = syncobj.FarmID;
                    cr.ReportDate = DateTime.SpecifyKind(syncobj.ReportDate, DateTimeKind.Utc);
                    cr.CropReportTitle = syncobj.CropReportTitle;
                cr.Deleted = revision.Deleted;
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(syncobj.CropReportID, cr.TableName);
                FastUpdates.Add(cr);
                FastUpdates.Add(databaserevision);

                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_CropReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return r;
        }
    }
}

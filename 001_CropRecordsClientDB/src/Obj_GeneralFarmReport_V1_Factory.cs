/*
 * Applies one general-farm-report revision whose object data is JSON. The first overload loads the
 * existing GeneralFarmReport by id, overwrites its fields from the payload and saves it against a
 * database revision. The second overload fills a fast-update row instead and appends that row and
 * its revision to the caller's list for a later batch write. Both overloads report failure through
 * ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [SRDISingleton()]
    class Obj_GeneralFarmReport_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // If the payload deserializes to null, the next use of fr throws
                // NullReferenceException, which the catch below turns into a failure result.
                var fr = JsonConvert.DeserializeObject<Obj_GeneralFarmReport_V1>(revision.ObjectData);
                // The report is loaded first. A CropYear that does not parse then keeps its loaded
                // value.
                GeneralFarmReport gfr = new GeneralFarmReport(revision.DBInfo, fr.GeneralFarmReportID);
                gfr.GeneralFarmReportID = fr.GeneralFarmReportID;
                gfr.FarmContactID = fr.FarmContactID;
                gfr.ReportDataJSON = fr.ReportDataJSON;
                gfr.Description = fr.Description;
                gfr.ReportDataVersion = fr.ReportDataVersion;

                int cyear = 0;
                // Numeric text such as "12" becomes 12. Text that is not an integer leaves
                // CropYear unchanged.
                if (int.TryParse(fr.CropYear, out cyear))
                {
                    gfr.CropYear = cyear;
                }
                
                gfr.FarmID = fr.FarmID;
                // SpecifyKind only relabels the value as UTC and does not shift the clock time.
                gfr.ReportDate = DateTime.SpecifyKind(fr.ReportDate, DateTimeKind.Utc);
                // The deleted flag comes from the revision, not from the JSON payload.
                gfr.Deleted = revision.Deleted;
                Revision dbrev = revision.ToDatabaseRevision(fr.GeneralFarmReportID, gfr);
                //Save without adding another revision.
                gfr.Save(dbrev);
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                // e.ToString includes the exception type, message and stack trace.
                result.ErrorMessage = "Obj_GeneralFarmReport_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                var fr = JsonConvert.DeserializeObject<Obj_GeneralFarmReport_V1>(revision.ObjectData);
                // This object is not loaded from the database, so an unparsable CropYear leaves
                // whatever value the object starts with.
                GeneralFarmReport_FastUpdate gfr = new GeneralFarmReport_FastUpdate();
                gfr.GeneralFarmReportID = fr.GeneralFarmReportID;
                gfr.FarmContactID = fr.FarmContactID;
                gfr.ReportDataJSON = fr.ReportDataJSON;
                gfr.Description = fr.Description;
                gfr.ReportDataVersion = fr.ReportDataVersion;

                int cyear = 0;
                if (int.TryParse(fr.CropYear, out cyear))
                {
                    gfr.CropYear = cyear;
                }

                gfr.FarmID = fr.FarmID;
                gfr.ReportDate = DateTime.SpecifyKind(fr.ReportDate, DateTimeKind.Utc);
                gfr.Deleted = revision.Deleted;
                // The revision is built from the report id and the fast-update row's table name.
                Revision_FastUpdate dbrev = revision.ToDatabaseRevisionFast(fr.GeneralFarmReportID, gfr.TableName);
                // The row is added before its revision. Both are added only after every earlier
                // step succeeds, so a failure leaves the list unchanged.
                FastUpdates.Add(gfr);
                FastUpdates.Add(dbrev);
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_GeneralFarmReport_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}

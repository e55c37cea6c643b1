/*
 * Turns one incoming sync revision holding a serialized tissue test report into a local database
 * change, either written at once or queued for a batch. Both overloads deserialize the revision's
 * JSON payload, copy its fields onto a row object, and take the deleted flag from the revision
 * rather than from the payload. A failure in any step is caught and returned in the result instead
 * of being thrown.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

using Newtonsoft.Json;

namespace CropRecordsClientDB;

[SRDISingleton]
internal class Obj_TissueTestReport_V1_Factory {
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser) {
        ProcessRevisionResult RetVal = new();
        try {
            // The null-forgiving operator only quiets the compiler; a payload that deserializes to
            // null throws at the first member access below and ends as a failed result.
            Obj_TissueTestReport_V1 SyncObj = JsonConvert.DeserializeObject<Obj_TissueTestReport_V1>(revision.ObjectData)!;

            // Constructing with the ID loads any existing local row first; if none exists the
            // object keeps that ID, so Save below inserts under the sender's ID.
            TissueTestReport TissueTestReport = new(revision.DBInfo, SyncObj.TissueTestReportID);
            TissueTestReport.TissueTestReportID = SyncObj.TissueTestReportID;
            TissueTestReport.FarmContactID = SyncObj.FarmContactID;
            TissueTestReport.ReportDataJSON = SyncObj.ReportDataJSON;
            TissueTestReport.Description = SyncObj.Description;
            TissueTestReport.ReportDataVersion = SyncObj.ReportDataVersion;
            TissueTestReport.FarmID = SyncObj.FarmID;
            // SpecifyKind relabels the time as UTC without shifting it, matching how Load rebuilds
            // dates from stored ticks.
            TissueTestReport.ReportDate = DateTime.SpecifyKind(SyncObj.ReportDate, DateTimeKind.Utc);

            TissueTestReport.Deleted = revision.Deleted;

            Revision DatabaseRevision =
                revision.ToDatabaseRevision(
                    RowID: SyncObj.TissueTestReportID,
                    Row: TissueTestReport);

            // This overload writes with AddRevision false, so applying a received change does not
            // call NewRevision.
            TissueTestReport.Save(DatabaseRevision);

            RetVal.Success = true;
        } catch (Exception ex) {
            RetVal.Success = false;
            RetVal.ErrorMessage = "Obj_TissueTestReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }

        return RetVal;
    }
    /// <summary>
    /// Queued variant that touches no database and only appends work to FastUpdates for a later
    /// batch run.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates) {
        ProcessRevisionResult RetVal = new();
        try {
            Obj_TissueTestReport_V1 SyncObj = JsonConvert.DeserializeObject<Obj_TissueTestReport_V1>(revision.ObjectData)!;

            TissueTestReport_FastUpdate TissueTestReportFast = new();
            TissueTestReportFast.TissueTestReportID = SyncObj.TissueTestReportID;
            TissueTestReportFast.FarmContactID = SyncObj.FarmContactID;
            TissueTestReportFast.ReportDataJSON = SyncObj.ReportDataJSON;
            TissueTestReportFast.Description = SyncObj.Description;
            TissueTestReportFast.ReportDataVersion = SyncObj.ReportDataVersion;
            TissueTestReportFast.FarmID = SyncObj.FarmID;
            TissueTestReportFast.ReportDate = DateTime.SpecifyKind(SyncObj.ReportDate, DateTimeKind.Utc);

            TissueTestReportFast.Deleted = revision.Deleted;

            Revision_FastUpdate DatabaseRevision =
                revision.ToDatabaseRevisionFast(
                    RowID: SyncObj.TissueTestReportID,
                    RevisionTableName: TissueTestReportFast.TableName);

            // The row is queued before its revision record, and both are added only after every
            // earlier step succeeded, so a failure leaves the list unchanged.
            FastUpdates.Add(TissueTestReportFast);
            FastUpdates.Add(DatabaseRevision);

            RetVal.Success = true;
        } catch (Exception ex) {
            RetVal.Success = false;
            RetVal.ErrorMessage = "Obj_TissueTestReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }

        return RetVal;
    }
}

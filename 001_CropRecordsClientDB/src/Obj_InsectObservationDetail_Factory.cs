/*
 * Applies received insectobservationdetail revisions. The outer factory is registered under that
 * received name as a singleton and always forwards to the V1 factory's list-taking overload. The
 * direct overload deserializes the JSON, loads any existing row, overwrites its fields and calls
 * Save(Revision), which stores the row without calling NewRevision. The fast overload instead
 * appends a FastUpdate row and its revision to the caller's list for a later batch write. Both
 * overloads turn any exception into a failed result rather than throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Received("insectobservationdetail")]
[CropRecordsPCL.SRDISingleton]
class Obj_InsectObservationDetail_Factory : IObj_Factory {
  Obj_InsectObservationDetail_V1_Factory v1Factory;
  public Obj_InsectObservationDetail_Factory(Obj_InsectObservationDetail_V1_Factory obj_InsectObservationDetail_V1_Factory) {
    v1Factory = obj_InsectObservationDetail_V1_Factory;
  }
  public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate>? FastUpdates) {
    // Only the overload that builds up FastUpdates is reached through this interface.
    return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
  }
}


[CropRecordsPCL.SRDISingleton]
class Obj_InsectObservationDetail_V1_Factory {
  internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser) {
    var result = new ProcessRevisionResult();
    try {
      var sync_insectobservationdetail = JsonConvert.DeserializeObject<Obj_InsectObservationDetail_V1>(revision.ObjectData!)!;
      // Loading by the payload's ID first means that a missing row still carries that ID, so Save
      // inserts it rather than generating a new one.
      InsectObservationDetail insectobservationdetail = new(revision.DBInfo, sync_insectobservationdetail.InsectObservationDetailID);
      insectobservationdetail.InsectObservationDetailID = sync_insectobservationdetail.InsectObservationDetailID;
      insectobservationdetail.WeedObservationID = sync_insectobservationdetail.WeedObservationID;
      // SpecifyKind relabels the time without shifting it. For example, 10:00 with Unspecified
      // kind becomes 10:00 UTC.
      insectobservationdetail.DateCreated = DateTime.SpecifyKind(sync_insectobservationdetail.DateCreated, DateTimeKind.Utc);
      insectobservationdetail.Severity = sync_insectobservationdetail.Severity;
      insectobservationdetail.Distribution = sync_insectobservationdetail.Distribution;
      insectobservationdetail.InsectName = sync_insectobservationdetail.InsectName;
      // Deletion state comes from the revision envelope, not from the payload.
      insectobservationdetail.Deleted = revision.Deleted;
      Revision revisiondatabase = revision.ToDatabaseRevision(sync_insectobservationdetail.InsectObservationDetailID, insectobservationdetail);

      // This overload passes AddRevision as false, so applying a received change does not call
      // NewRevision.
      insectobservationdetail.Save(revisiondatabase);
      result.Success = true;
    }
    catch(Exception ex) {
      result.Success = false;
      result.ErrorMessage = "Obj_InsectObservationDetail_V1_Factory.ProcessRevision Failed: " + ex.ToString();
    }
    return result;
  }
  internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate>? FastUpdates) {
    var result = new ProcessRevisionResult();
    try {
      var sync_insectobservationdetail = JsonConvert.DeserializeObject<Obj_InsectObservationDetail_V1>(revision.ObjectData!)!;
      // A new FastUpdate row starts with Deleted false and DateCreated set to now, and every field
      // is then overwritten from the payload or the revision.
      InsectObservationDetail_FastUpdate row = new();
      row.InsectObservationDetailID = sync_insectobservationdetail.InsectObservationDetailID;
      row.WeedObservationID = sync_insectobservationdetail.WeedObservationID;
      row.DateCreated = DateTime.SpecifyKind(sync_insectobservationdetail.DateCreated, DateTimeKind.Utc);
      row.Severity = sync_insectobservationdetail.Severity;
      row.Distribution = sync_insectobservationdetail.Distribution;
      row.InsectName = sync_insectobservationdetail.InsectName;
      row.Deleted = revision.Deleted;
      Revision_FastUpdate revisiondatabase = revision.ToDatabaseRevisionFast(sync_insectobservationdetail.InsectObservationDetailID,row.TableName);
      // The row goes into the list before its revision. A null list throws here and is reported as
      // a failed result.
      FastUpdates!.Add(row);
      FastUpdates!.Add(revisiondatabase);
      result.Success = true;
    }
    catch(Exception ex) {
      result.Success = false;
      // The message includes ex.ToString(), so the stack trace reaches the caller.
      result.ErrorMessage = "Obj_InsectObservationDetail_V1_Factory.ProcessRevision Failed: " + ex.ToString();
    }
    return result;
  }
}

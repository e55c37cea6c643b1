/*
 * Applies received weedobservationcropstage revisions, using the same two-layer design as the
 * insect detail factory. The outer singleton factory, registered under that received name, always
 * forwards to the V1 factory's list-taking overload. The direct V1 overload deserializes the JSON,
 * builds a WeedObservationCropStage from the payload's ID, copies the fields and saves it with the
 * converted revision. The fast overload appends a FastUpdate row and a Revision_FastUpdate to the
 * caller's list. Any exception becomes a failed result carrying the exception text.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System.Data.SQLite;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Received("weedobservationcropstage")]
[CropRecordsPCL.SRDISingleton]
class Obj_WeedObservationCropStage_Factory : IObj_Factory {
  Obj_WeedObservationCropStage_V1_Factory v1Factory;
  public Obj_WeedObservationCropStage_Factory(Obj_WeedObservationCropStage_V1_Factory obj_WeedObservationCropStage_V1_Factory) {
    v1Factory = obj_WeedObservationCropStage_V1_Factory;
  }
  public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate>? FastUpdates) {
    // Only the overload that builds up FastUpdates is reached through this interface.
    return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
  }
}


[CropRecordsPCL.SRDISingleton]
class Obj_WeedObservationCropStage_V1_Factory {
  internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser) {
    var result = new ProcessRevisionResult();
    try {
      var sync_weedobservationcropstage = JsonConvert.DeserializeObject<Obj_WeedObservationCropStage_V1>(revision.ObjectData!)!;
      // Constructed from the payload's ID, with every column field then overwritten from the
      // payload.
      WeedObservationCropStage weedobservationcropstage = new(revision.DBInfo, sync_weedobservationcropstage.WeedObservationCropStageID);
      weedobservationcropstage.WeedObservationCropStageID = sync_weedobservationcropstage.WeedObservationCropStageID;
      weedobservationcropstage.WeedObservationID = sync_weedobservationcropstage.WeedObservationID;
      weedobservationcropstage.CropStage = sync_weedobservationcropstage.CropStage;
      weedobservationcropstage.CropPlantingVarietyID = sync_weedobservationcropstage.CropPlantingVarietyID;
      weedobservationcropstage.CropVarietyID = sync_weedobservationcropstage.CropVarietyID;
      weedobservationcropstage.CropVarietyName = sync_weedobservationcropstage.CropVarietyName;
      // Deletion state comes from the revision envelope, not from the payload.
      weedobservationcropstage.Deleted = revision.Deleted;
      Revision revisiondatabase = revision.ToDatabaseRevision(sync_weedobservationcropstage.WeedObservationCropStageID, weedobservationcropstage);

      // Uses the Save overload that takes the converted database revision, the same pattern the
      // insect detail factory uses.
      weedobservationcropstage.Save(revisiondatabase);
      result.Success = true;
    }
    catch(Exception ex) {
      result.Success = false;
      result.ErrorMessage = "Obj_WeedObservationCropStage_V1_Factory.ProcessRevision Failed: " + ex.ToString();
    }
    return result;
  }
  internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate>? FastUpdates) {
    var result = new ProcessRevisionResult();
    try {
      // A null result from DeserializeObject makes the first field access below throw, which the
      // catch reports as a failure.
      var sync_weedobservationcropstage = JsonConvert.DeserializeObject<Obj_WeedObservationCropStage_V1>(revision.ObjectData!)!;
      WeedObservationCropStage_FastUpdate row = new();
      row.WeedObservationCropStageID = sync_weedobservationcropstage.WeedObservationCropStageID;
      row.WeedObservationID = sync_weedobservationcropstage.WeedObservationID;
      row.CropStage = sync_weedobservationcropstage.CropStage;
      row.CropPlantingVarietyID = sync_weedobservationcropstage.CropPlantingVarietyID;
      row.CropVarietyID = sync_weedobservationcropstage.CropVarietyID;
      row.CropVarietyName = sync_weedobservationcropstage.CropVarietyName;
      row.Deleted = revision.Deleted;
      // The revision is keyed by the row's ID and the row's TableName, so it refers to the same
      // table as the row.
      Revision_FastUpdate revisiondatabase = revision.ToDatabaseRevisionFast(sync_weedobservationcropstage.WeedObservationCropStageID,row.TableName);
      // The row goes into the list before its revision. A null list throws here and is reported as
      // a failed result.
      FastUpdates!.Add(row);
      FastUpdates!.Add(revisiondatabase);
      result.Success = true;
    }
    catch(Exception ex) {
      result.Success = false;
      // The message names this factory and includes ex.ToString(), so the caller can tell which
      // object type failed.
      result.ErrorMessage = "Obj_WeedObservationCropStage_V1_Factory.ProcessRevision Failed: " + ex.ToString();
    }
    return result;
  }
}

/*
 * Builds the outgoing sync payload for one revision. GetSyncObject loads the row named by the
 * revision's RowID, and ToSyncObject copies its fields into an Obj_InsectObservationDetail_V1.
 */
using Newtonsoft.Json;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Revision("insectobservationdetails")]
public class InsectObservationDetail_Sync : IObj_Sync {
  public InsectObservationDetail_Sync() {
    ObjectName = "insectobservationdetail";
    ObjectNamePlural = "insectobservationdetails";
    LatestVersion = 1;
  }
  protected override object GetSyncObject(Revision revision) {
    InsectObservationDetail insectobservationdetail = new(revision.DBInfo, revision.RowID);
    // Load already keeps the ID when no row is found; this sets the ID again explicitly either
    // way.
    insectobservationdetail.InsectObservationDetailID = revision.RowID;
    return ToSyncObject(insectobservationdetail,revision);
  }
  public object ToSyncObject(InsectObservationDetail insectobservationdetail, Revision revision) {
    object Obj = null!;
    try {
      var obj_insectobservationdetail_v1 = new CropRecordsPCL.Sync.Obj_InsectObservationDetail_V1();
      obj_insectobservationdetail_v1.InsectObservationDetailID = insectobservationdetail.InsectObservationDetailID; //Needed for Deletions when there's no other data.
      // If either the row or the revision is marked deleted, only the ID is sent and the other
      // fields keep their V1 defaults.
      if (insectobservationdetail.Deleted == false && revision.Deleted == false) {
        obj_insectobservationdetail_v1.InsectObservationDetailID = insectobservationdetail.InsectObservationDetailID;
        obj_insectobservationdetail_v1.WeedObservationID = insectobservationdetail.WeedObservationID;
        obj_insectobservationdetail_v1.DateCreated = insectobservationdetail.DateCreated;
        obj_insectobservationdetail_v1.Severity = insectobservationdetail.Severity;
        obj_insectobservationdetail_v1.Distribution = insectobservationdetail.Distribution;
        obj_insectobservationdetail_v1.InsectName = insectobservationdetail.InsectName;
      }
      Obj = obj_insectobservationdetail_v1;
    }
    catch {
    }
    // If anything above throws, the empty catch leaves Obj null, and null is what the caller gets.
    return Obj;
  }
}

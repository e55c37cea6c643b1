/*
 * Turns a cropinsectseverities revision into a version-1 sync object for sending. GetSyncObject
 * loads the row named by the revision, and ToSyncObject copies its fields into
 * Obj_CropInsectSeverity_V1.
 */
using System;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Revision("cropinsectseverities")]
  public class CropInsectSeverity_Sync : IObj_Sync
  {
    public CropInsectSeverity_Sync()
    {
      this.ObjectName = "cropinsectseverity";
      this.ObjectNamePlural = "cropinsectseverities";
      this.LatestVersion = 1;
    }

    protected override object GetSyncObject(Revision revision)
    {
      CropInsectSeverity cropInsectSeverity = new CropInsectSeverity(revision.DBInfo, revision.RowID);
      // The ID is set to the revision's row ID so the outgoing object carries it, whatever the
      // load left in place.
      cropInsectSeverity.CropInsectSeverityID = revision.RowID;
      return this.ToSyncObject(cropInsectSeverity, revision);
    }

    public object ToSyncObject(CropInsectSeverity cropinsectseverity, Revision revision)
    {
      object obj = null;
      try
      {
        Obj_CropInsectSeverity_V1 insectSeverityV1 = new Obj_CropInsectSeverity_V1();
        insectSeverityV1.CropInsectSeverityID = cropinsectseverity.CropInsectSeverityID;
        // For a deleted row or a deletion revision, only the ID is filled in.
        if (!cropinsectseverity.Deleted && !revision.Deleted)
        {
          insectSeverityV1.CropInsectID = cropinsectseverity.CropInsectID;
          insectSeverityV1.Severity = cropinsectseverity.Severity;
          insectSeverityV1.Obsolete = cropinsectseverity.Obsolete;
          // The sort order is sent as a decimal string, for example "638000000000000000".
          insectSeverityV1.SortOrder = cropinsectseverity.SortOrder.ToString();
        }
        obj = insectSeverityV1;
      }
      catch
      {
      }
      // Null is returned if copying the fields threw an exception.
      return obj;
    }
  }
}

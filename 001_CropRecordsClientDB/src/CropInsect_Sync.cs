/*
 * Turns a cropinsects revision into a version-1 sync object for sending. The row named by the
 * revision is loaded, and its fields are copied into Obj_CropInsect_V1.
 */
using System;
using NLog;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Revision("cropinsects")]
  public class CropInsect_Sync : IObj_Sync
  {
    public CropInsect_Sync()
    {
      this.ObjectName = "cropinsect";
      this.ObjectNamePlural = "cropinsects";
      this.LatestVersion = 1;
    }

    protected override object GetSyncObject(Revision revision)
    {
      CropInsect cropInsect = new CropInsect(revision.DBInfo, revision.RowID);
      // Load sets CropInsectID to Guid.Empty when no row matches, so the ID is put back from the
      // revision to keep it in the outgoing object.
      cropInsect.CropInsectID = revision.RowID;
      return this.ToSyncObject(cropInsect, revision);
    }

    public object ToSyncObject(CropInsect cropinsect, Revision revision)
    {
      object obj = null;
      try
      {
        Obj_CropInsect_V1 objCropInsectV1 = new Obj_CropInsect_V1();
        objCropInsectV1.CropInsectID = cropinsect.CropInsectID;
        // A deleted row or a deletion revision sends only the ID.
        if (!cropinsect.Deleted && !revision.Deleted)
        {
          objCropInsectV1.CropID = cropinsect.CropID;
          objCropInsectV1.InsectName = cropinsect.InsectName;
          objCropInsectV1.Obsolete = cropinsect.Obsolete;
        }
        obj = objCropInsectV1;
      }
      catch
      {
      }
      // Null is returned if building the object threw an exception.
      return obj;
    }
  }
}

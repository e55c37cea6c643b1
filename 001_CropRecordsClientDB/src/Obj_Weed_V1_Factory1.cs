/*
 * Routes received "weed" revisions by ObjectVersion, creating a new factory instance per call.
 * Exactly 1 is handled by the V1 factory. Every other value, such as 2, 0 or 5, is handled by V2.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Received("weed")]
  class Obj_Weed_V1_Factory1 : IObj_Factory
  {
    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      if (revision.ObjectVersion == 1)
      {
        return new Obj_Weed_V1_Factory().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
      }
      else //Default to V2
      {
        return new Obj_Weed_V2_Factory().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
      }
    }
  }
}

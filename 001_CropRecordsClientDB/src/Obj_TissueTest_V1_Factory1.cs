/*
 * Routes received "tissuetest" revisions by ObjectVersion, using static calls. Only a version of
 * exactly 1 uses the V1 factory. Any other value, such as 2, 0 or a later version, is processed by
 * V2.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Received("tissuetest")]
  class Obj_TissueTest_V1_Factory1 : IObj_Factory
  {
    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      if (revision.ObjectVersion == 1)
      {
        return Obj_TissueTest_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
      }
      else //Default to V2
      {
        return Obj_TissueTest_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
      }
    }
  }
}

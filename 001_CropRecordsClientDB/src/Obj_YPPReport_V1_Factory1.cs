/*
 * Handles received "yppreport" objects by creating a new Obj_YPPReport_V1_Factory each time and
 * returning its result.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Received("yppreport")]
  class Obj_YPPReport_V1_Factory1 : IObj_Factory
  {
    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      return new Obj_YPPReport_V1_Factory().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
  }
}

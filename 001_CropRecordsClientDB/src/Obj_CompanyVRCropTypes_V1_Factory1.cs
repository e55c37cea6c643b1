/*
 * Routes received "companyvrcroptype" revisions by ObjectVersion through static ProcessRevision
 * calls: 1 goes to the V1 factory and 2 to V2. Every other value, for example 0, 3 or 7, falls to
 * V3. The FastUpdates list is passed by ref in each case, so the caller sees any list the callee
 * assigns.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Received("companyvrcroptype")]
  class Obj_CompanyVRCropTypes_V1_Factory1 : IObj_Factory
  {
    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      if (revision.ObjectVersion == 1)
      {
        return Obj_CompanyVRCropTypes_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
      }
      else if (revision.ObjectVersion == 2)
      {
        return Obj_CompanyVRCropTypes_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
      }
      else
      {
        return Obj_CompanyVRCropTypes_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
      }
    }
  }
}

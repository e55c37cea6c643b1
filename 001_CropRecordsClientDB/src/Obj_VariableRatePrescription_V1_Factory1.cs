/*
 * Routes received "variablerateprescription" revisions by ObjectVersion, using static factory
 * calls. Version 1 goes to V1 and 2 to V2. Any other number, including 0, negative values or 4, is
 * handled by V3. FastUpdates is passed by ref throughout, so every branch can change the caller's
 * list.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Received("variablerateprescription")]
  class Obj_VariableRatePrescription_V1_Factory1 : IObj_Factory
  {
    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      if (revision.ObjectVersion == 1)
      {
        return Obj_VariableRatePrescription_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
      }
      else if (revision.ObjectVersion == 2)
      {
        return Obj_VariableRatePrescription_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
      }
      else
      {
        return Obj_VariableRatePrescription_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
      }
    }
  }
}

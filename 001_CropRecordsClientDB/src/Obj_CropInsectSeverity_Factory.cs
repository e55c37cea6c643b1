/*
 * Handles received "cropinsectseverity" revisions in batch mode. Each call is passed to the V1
 * factory supplied through the constructor, which adds the row write and the revision write to the
 * caller's FastUpdates list.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Received("cropinsectseverity")]
  [SRDISingleton]
  internal class Obj_CropInsectSeverity_Factory : IObj_Factory
  {
    private Obj_CropInsectSeverity_V1_Factory _Obj_CropInsectSeverity_V1_Factory;

    public Obj_CropInsectSeverity_Factory(Obj_CropInsectSeverity_V1_Factory obj_CropInsectSeverity_V1_Factory)
    {
      this._Obj_CropInsectSeverity_V1_Factory = obj_CropInsectSeverity_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      return this._Obj_CropInsectSeverity_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
  }
}

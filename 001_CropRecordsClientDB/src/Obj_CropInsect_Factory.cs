/*
 * Handles received "cropinsect" revisions in batch mode by passing each one, along with the
 * FastUpdates list, to the V1 factory supplied through the constructor.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Received("cropinsect")]
  [SRDISingleton]
  internal class Obj_CropInsect_Factory : IObj_Factory
  {
    private Obj_CropInsect_V1_Factory _Obj_CropInsect_V1_Factory;

    public Obj_CropInsect_Factory(Obj_CropInsect_V1_Factory obj_CropInsect_V1_Factory)
    {
      this._Obj_CropInsect_V1_Factory = obj_CropInsect_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      return this._Obj_CropInsect_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
  }
}

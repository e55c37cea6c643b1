/*
 * Receives sync revisions for objects named "weedstage" and passes each one, with the caller's
 * fast-update list, to the injected version 1 factory, which does all of the decoding and queuing.
 */
using CropRecordsPCL.Sync;
using CropRecordsClientDB;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Collections.Generic;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("weedstage")]
    [SRDISingleton]
    internal class Obj_WeedStage_Factory : IObj_Factory
    {
        Obj_WeedStage_V1_Factory factory;
        public Obj_WeedStage_Factory(Obj_WeedStage_V1_Factory obj_WeedStage_V1_Factory)
        {
            factory = obj_WeedStage_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            // The list is passed by ref, so the rows the V1 factory appends end up in the caller's
            // batch.
            return factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
      
    }
}

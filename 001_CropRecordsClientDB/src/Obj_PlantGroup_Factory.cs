/*
 * Entry point for received plantgroup sync objects: the attribute binds it to the "plantgroup"
 * name, and every revision is passed to the version-1 factory, which queues the row and its
 * revision on the caller's batch list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("plantgroup")]
    [SRDISingleton]
    class Obj_PlantGroup_Factory : IObj_Factory
    {
        Obj_PlantGroup_V1_Factory obj_PlantGroup_V1_Factory;

        public Obj_PlantGroup_Factory(Obj_PlantGroup_V1_Factory obj_PlantGroup_V1_Factory)
        {
            this.obj_PlantGroup_V1_Factory = obj_PlantGroup_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_PlantGroup_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

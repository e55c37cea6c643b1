/*
 * Handles received "fieldworkorderproduct" sync objects by passing them to the injected V1
 * factory. ProcessRevision calls only the batched overload, so these revisions are queued in
 * FastUpdates rather than saved one by one.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldworkorderproduct")]
    [SRDISingleton()]
    internal class Obj_FieldWorkOrderProduct_Factory : IObj_Factory
    {
        private Obj_FieldWorkOrderProduct_V1_Factory obj_FieldWorkOrderProduct_V1_Factory;

        /// <summary>
        /// The V1 factory is received through the constructor and kept for every call.
        /// </summary>
        public Obj_FieldWorkOrderProduct_Factory(Obj_FieldWorkOrderProduct_V1_Factory obj_FieldWorkOrderProduct_V1_Factory)
        {
            this.obj_FieldWorkOrderProduct_V1_Factory = obj_FieldWorkOrderProduct_V1_Factory;
        }


        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_FieldWorkOrderProduct_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

    }
}

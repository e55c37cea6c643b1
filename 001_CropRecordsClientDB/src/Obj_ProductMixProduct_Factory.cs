/*
 * Handles received "productmixproduct" sync objects by passing them, with the FastUpdates list by
 * reference, to the injected Obj_ProductMixProduct_V1_Factory.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("productmixproduct")]
    [SRDISingleton()]
    internal class Obj_ProductMixProduct_Factory : IObj_Factory
    {
        private Obj_ProductMixProduct_V1_Factory obj_ProductMixProduct_V1_Factory;

        public Obj_ProductMixProduct_Factory(Obj_ProductMixProduct_V1_Factory obj_ProductMixProduct_V1_Factory)
        {
            this.obj_ProductMixProduct_V1_Factory = obj_ProductMixProduct_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_ProductMixProduct_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

/*
 * Receives sync revisions for the object name productmix. It forwards each one, with the caller's
 * fast-update list, to the version 1 factory, and returns that factory's result unchanged.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("productmix")]
    [SRDISingleton]
    class Obj_ProductMix_Factory : IObj_Factory
    {
        private Obj_ProductMix_V1_Factory _Obj_ProductMix_V1_Factory;

        public Obj_ProductMix_Factory(Obj_ProductMix_V1_Factory obj_ProductMix_V1_Factory)
        {
            _Obj_ProductMix_V1_Factory = obj_ProductMix_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _Obj_ProductMix_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

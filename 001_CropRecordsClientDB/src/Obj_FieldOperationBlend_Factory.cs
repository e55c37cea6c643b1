/*
 * Receives fieldoperationblend sync objects and passes each revision, with the caller's
 * fast-update list, to the V1 factory injected through the constructor, returning its result
 * unchanged. Only the batched path is routed here.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldoperationblend")]
    [SRDISingleton]
    class Obj_FieldOperationBlend_Factory : IObj_Factory
    {
        private Obj_FieldOperationBlend_V1_Factory m_Obj_FieldOperationBlend_V1_Factory;
        
        public Obj_FieldOperationBlend_Factory(Obj_FieldOperationBlend_V1_Factory obj_FieldOperationBlend_V1_Factory)
        {
            m_Obj_FieldOperationBlend_V1_Factory = obj_FieldOperationBlend_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return m_Obj_FieldOperationBlend_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

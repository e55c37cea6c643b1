/*
 * Handles received fieldoperationharvest sync objects by passing each revision to the V1 factory
 * supplied through the constructor. It uses the V1 factory's fast path, which queues rows in
 * FastUpdates instead of writing them.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldoperationharvest")]
    [SRDISingleton]
    class Obj_FieldOperationHarvest_Factory : IObj_Factory
    {
        Obj_FieldOperationHarvest_V1_Factory _V1Factory;
        public Obj_FieldOperationHarvest_Factory(Obj_FieldOperationHarvest_V1_Factory obj_FieldOperationHarvest_V1_Factory)
        {
            this._V1Factory = obj_FieldOperationHarvest_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _V1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

    }
}

/*
 * Registers handling for received revisions named fieldworkorderfertilizer and passes each one to
 * the V1 factory's batching overload, which queues row and revision updates in FastUpdates instead
 * of writing them.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldworkorderfertilizer")]
    [SRDISingleton]
    internal class Obj_FieldWorkOrderFertilizer_Factory : IObj_Factory
    {

        private Obj_FieldWorkOrderFertilizer_V1_Factory _Obj_FieldWorkOrderFertilizer_V1_Factory;
        public Obj_FieldWorkOrderFertilizer_Factory(Obj_FieldWorkOrderFertilizer_V1_Factory obj_FieldWorkOrderFertilizer_V1_Factory)
        {
            _Obj_FieldWorkOrderFertilizer_V1_Factory = obj_FieldWorkOrderFertilizer_V1_Factory;
        }
        /// <summary>
        /// The ref list is shared across calls; this method only appends entries through the V1
        /// factory and never clears it.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,
            ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _Obj_FieldWorkOrderFertilizer_V1_Factory.ProcessRevision(revision, clientDeviceUser,
                ref FastUpdates);
        }

    }
}

/*
 * Handles received priority revisions by passing each one, with the fast-update list, to the V1
 * factory, which parses it and queues the writes. Both classes are marked as DI singletons, and
 * the V1 factory arrives through the constructor.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldworkorderpriority")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_FieldWorkOrderPriority_Factory : IObj_Factory
    {
        private Obj_FieldWorkOrderPriority_V1_Factory v1Factory;

        /// <summary>
        /// Constructor for Obj_FieldWorkOrderPriority_Factory
        /// </summary>
        ///<param name="obj_FieldWorkOrderPriority_V1_Factory">To be passed from Dependency Injection</param>
        public Obj_FieldWorkOrderPriority_Factory(Obj_FieldWorkOrderPriority_V1_Factory obj_FieldWorkOrderPriority_V1_Factory)
        {
            v1Factory = obj_FieldWorkOrderPriority_V1_Factory;
        }

        /// <summary>
        /// The V1 factory appends to the list passed by ref; it does not replace it.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

/*
 * Singleton registered for received "fertilizerapplicatortype" objects. It hands each revision to
 * the version-1 factory's overload that queues rows in a list instead of saving them. The
 * version-1 factory arrives through the constructor.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    [Attribute_SyncObjectName_Received("fertilizerapplicatortype")]
    class Obj_FertilizerApplicatorType_Factory : IObj_Factory
    {
        private Obj_FertilizerApplicatorType_V1_Factory abe;

        public Obj_FertilizerApplicatorType_Factory(Obj_FertilizerApplicatorType_V1_Factory obj_FertilizerApplicatorType_V1_Factory)
        {
            this.abe = obj_FertilizerApplicatorType_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return abe.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

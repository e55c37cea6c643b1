/*
 * Dispatches received "prescriptionoperationtype" revisions by ObjectVersion. Version 1 is handled
 * by the V1 factory, and any other value by the V2 factory. Both receive the caller's FastUpdates
 * list by reference and their result is returned unchanged.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("prescriptionoperationtype")]
    internal class Obj_PrescriptionOperationType_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_PrescriptionOperationType_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return Obj_PrescriptionOperationType_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }
}

/*
 * Handles received "additiverate" sync revisions by passing each one, with the device user and the
 * shared fast-update list, to a new Obj_AdditiveRate_V1_Factory instance.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("additiverate")]
    internal class Obj_AdditiveRate_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return new Obj_AdditiveRate_V1_Factory().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

/*
 * Handles received "fieldvrdefault" sync revisions by choosing a static factory from the
 * revision's ObjectVersion and forwarding the revision, device user and fast-update list.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldvrdefault")]
    internal class Obj_FieldVRDefault_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // ObjectVersion 1 goes to V1, and every other value, such as 2 or 0, goes to V2.
            if (revision.ObjectVersion == 1)
                return Obj_FieldVRDefault_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return Obj_FieldVRDefault_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

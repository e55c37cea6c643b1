/*
 * Handles received "fieldworkorder" sync revisions by choosing one of several versioned static
 * factories from the revision's ObjectVersion and forwarding the revision, device user and
 * fast-update list.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldworkorder")]
    internal class Obj_FieldWorkOrder_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Versions 1 to 3 map to their own factories, and anything else falls to V4. For
            // example, 2 goes to V2, while 5 or 0 goes to V4.
            if (revision.ObjectVersion == 1)
                return Obj_FieldWorkOrder_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if(revision.ObjectVersion == 2)
                return Obj_FieldWorkOrder_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if(revision.ObjectVersion == 3)
                return Obj_FieldWorkOrder_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return Obj_FieldWorkOrder_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

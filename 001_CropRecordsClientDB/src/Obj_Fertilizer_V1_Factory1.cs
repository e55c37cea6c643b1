/*
 * Handles received "fertilizer" sync revisions by choosing one of several versioned static
 * factories from the revision's ObjectVersion. The revision, device user and fast-update list pass
 * through unchanged, and that factory's result is returned.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fertilizer")]
    internal class Obj_Fertilizer_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Versions 1 to 4 map to their matching factories, and every other value goes to V5.
            // For example, ObjectVersion 3 goes to V3, while 7 or 0 goes to V5.
            if (revision.ObjectVersion == 1)
                return Obj_Fertilizer_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 2)
                return Obj_Fertilizer_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 3)
                return Obj_Fertilizer_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 4)
                return Obj_Fertilizer_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return Obj_Fertilizer_V5_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

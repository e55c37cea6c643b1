/*
 * Handles received "fieldoperation" sync revisions by selecting a static factory from the
 * revision's ObjectVersion and forwarding the revision, device user and fast-update list.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldoperation")]
    internal class Obj_FieldOperation_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Version 1 uses the V1 factory; any other value, 0 included, is processed by V2.
            if (revision.ObjectVersion == 1)
                return Obj_FieldOperation_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return Obj_FieldOperation_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

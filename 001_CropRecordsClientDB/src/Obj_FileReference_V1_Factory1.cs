/*
 * Handles received "filereference" sync revisions by forwarding the revision, device user and
 * fast-update list to the static Obj_FileReference_V1_Factory.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("filereference")]
    internal class Obj_FileReference_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_FileReference_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

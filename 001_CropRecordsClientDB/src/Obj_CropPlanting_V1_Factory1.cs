using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Routes received sync revisions for the <see cref="CropPlanting"/> table to the versioned factory for that table.
    /// </summary>
    [Attribute_SyncObjectName_Received("cropplanting")]
    class Obj_CropPlanting_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Version 1 goes to the V1 handler. Every other value, including 0 and unknown future
            // versions, goes to V2.
            if (revision.ObjectVersion == 1)
                return Obj_CropPlanting_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return Obj_CropPlanting_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

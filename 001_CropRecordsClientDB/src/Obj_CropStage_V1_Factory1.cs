using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Routes received sync revisions for the <see cref="CropStage"/> table to the versioned factory for that table.
    /// </summary>
    [Attribute_SyncObjectName_Received("cropstage")]
    class Obj_CropStage_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // This passes every revision on to the V1 handler without checking ObjectVersion. The
            // FastUpdates list is shared through the ref.
            return new Obj_CropStage_V1_Factory().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

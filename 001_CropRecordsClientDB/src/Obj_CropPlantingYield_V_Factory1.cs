using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Routes received sync revisions for the <see cref="CropPlantingYield"/> table to the versioned factory for that table.
    /// </summary>
    [Attribute_SyncObjectName_Received("cropplantingyield")]
    class Obj_CropPlantingYield_V_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only ObjectVersion 2 is handled, by the V2 handler. Any other version returns null,
            // so callers must allow for a null result.
            if (revision.ObjectVersion == 2)
            return Obj_CropPlantingYield_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            return null;
        }
    }

}

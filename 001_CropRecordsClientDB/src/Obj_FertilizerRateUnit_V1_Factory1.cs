/*
 * Handles received "fertilizerrateunit" sync revisions by choosing a static factory from the
 * revision's ObjectVersion and forwarding the revision, device user and fast-update list by
 * reference.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fertilizerrateunit")]
    internal class Obj_FertilizerRateUnit_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only ObjectVersion 1 uses the V1 factory; every other value, 0 and 5 included, is
            // handled by V2.
            if (revision.ObjectVersion == 1)
                return Obj_FertilizerRateUnit_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return Obj_FertilizerRateUnit_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
